/*
 * Cost-transfer record of a department name, destination number, cost center number and disable
 * flag. Instances are created only inside this assembly, either empty or from a BSTRX-encoded
 * string. EncodeString turns them back into that form in a fixed field order.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.BCL.DB
{
    public class CostMove
    {
        public string DepartmentName { get; set; }              //部署名（通常は支社部門＋支社部門）全角カッコを含まず。前後にスペースを使うことも不可
        public string DestinationNumber { get; set; }           //移動先番号、半角数字７桁
        public string CostCenterNumber { get; set; }            //コストセンター番号、半角数字４桁
        public bool Disable { get; set; }                       //無効場合はTrueを設定
        
        internal CostMove()
        {
            this.DepartmentName = string.Empty;
            this.DestinationNumber = string.Empty;
            this.CostCenterNumber = string.Empty;
            this.Disable = false;
        }
        internal CostMove(string inEncodeString)
        {
            this.EncodeString = inEncodeString;
        }
        /// <summary>
        /// The field order is department, destination, cost center, disable. The flag is stored as
        /// True or False and read back with bool.Parse, which throws FormatException on any other
        /// text.
        /// </summary>
        internal string EncodeString
        {
            get
            {
                BSTRX bstrx = new BSTRX(4);
                bstrx[0] = this.DepartmentName;
                bstrx[1] = this.DestinationNumber;
                bstrx[2] = this.CostCenterNumber;
                bstrx[3] = this.Disable.ToString();
                return bstrx.Plain;
            }
            private set
            {
                BSTRX bstrx = new BSTRX(value, BSTRX.StringStyle.Plain);
                DepartmentName = bstrx[0];
                DestinationNumber = bstrx[1];
                CostCenterNumber = bstrx[2];
                Disable = bool.Parse(bstrx[3]);
            }
        }

        /// <summary>
        /// Makes an exact, case-sensitive comparison of all four fields. The flag comes first in
        /// this parameter list although it is last in EncodeString.
        /// </summary>
        public bool Same(bool inCostMove_Disable, string inCostMove_DepartmentName, string inCostMove_DestinationNumber, string inCostMove_CostCenterNumber)
        {
            if (this.DepartmentName != inCostMove_DepartmentName)
            {
                return false;
            }
            if (this.DestinationNumber != inCostMove_DestinationNumber)
            {
                return false;
            }
            if (this.CostCenterNumber != inCostMove_CostCenterNumber)
            {
                return false;
            }
            if (this.Disable != inCostMove_Disable)
            {
                return false;
            }
            return true;
        }
    }
}
