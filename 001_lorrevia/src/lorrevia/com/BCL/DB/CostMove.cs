/*
 * Holds one cost-move setting made of department name, destination number, cost-center number and
 * a disable flag. It converts the setting to and from a four-item BSTRX Plain string. Instances
 * can be created only inside the assembly, either empty or from such a string, and Same compares
 * every field against given values.
 */
using System;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.BCL.DB
{
    public class CostMove
    {
        public string DepartmentName{get;set;}

        public string DestinationNumber{get;set;}
        
        public string CostCenterNumber{get;set;}

        public bool Disable{get;set;}


        internal CostMove()
        {
            DepartmentName = string.Empty;
            DestinationNumber = string.Empty;
            CostCenterNumber = string.Empty;
            Disable = false;
        }
        
        /// <summary>
        /// Decoding expects the order EncodeString writes. The fourth item must be True or False
        /// for Boolean.Parse, or a FormatException is thrown.
        /// </summary>
        internal CostMove(string inEncodeString)
        {
            EncodeString = inEncodeString;
        }
        
        internal string EncodeString
        {
            get
            {
                var tBSTRX = new BSTRX(4);
                tBSTRX[0] = DepartmentName;
                tBSTRX[1] = DestinationNumber;
                tBSTRX[2] = CostCenterNumber;
                tBSTRX[3] = Disable.ToString();

                return tBSTRX.Plain;
            }
            private set
            {
                var tBSTRX = new BSTRX(value,BSTRX.StringStyle.Plain);
                DepartmentName = tBSTRX[0];
                DestinationNumber = tBSTRX[1];
                CostCenterNumber = tBSTRX[2];
                Disable = Boolean.Parse(tBSTRX[3]);
            }
        }

        /// <summary>
        /// True only when all four fields match, with strings compared by ordinal, case-sensitive
        /// equality. The flag comes first in the argument list, unlike in the encoded order.
        /// </summary>
        public bool Same(bool inCostMove_Disable,string inCostMove_DepartmentName,string inCostMove_DestinationNumber,string inCostMove_CostCenterNumber)
        {
            if(DepartmentName != inCostMove_DepartmentName)
            {
                return false;
            }

            if(DestinationNumber != inCostMove_DestinationNumber)
            {
                return false;
            }

            if(CostCenterNumber != inCostMove_CostCenterNumber)
            {
                return false;
            }

            if(Disable != inCostMove_Disable)
            {
                return false;
            }
            
            return true;
        }
    }
}
