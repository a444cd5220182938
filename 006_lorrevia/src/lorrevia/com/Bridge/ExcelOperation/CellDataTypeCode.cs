namespace lorrevia.com.Bridge.ExcelOperation
{
    /// <summary>
    /// Kind of value a cell holds (ExlCell.CellDataType).
    /// </summary>
    public enum CellDataTypeCode
    {
        String,
        Number,
        Boolean,
        DateTime,
        TimeSpan
    }
}
