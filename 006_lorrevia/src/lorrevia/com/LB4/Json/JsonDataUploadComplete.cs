namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Body of POST .../TaskInstances/{ti}/StepInstances/{si}/DataUpload/{DataTransportID}: the
    /// transfer times plus the ZIP length and how it was cut into pieces.
    /// </summary>
    public class JsonDataUploadComplete : JsonDataDownloadComplete
    {
        public long TransportLength { get; set; }
        public string DataUploadBaseKey { get; set; }
        public int DataUploadPieceCount { get; set; }
        public int DataUploadPieceSizeMB { get; set; }
    }
}
