/*
 * Holds one cost move entry, with department, destination number, cost center number and a disable
 * flag, and converts it to and from a packed BSTRX string.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.BCL.DB
{
	public class CostMove
	{
		public string DepartmentName { get; set; }
		public string DestinationNumber { get; set; }
		public string CostCenterNumber { get; set; }
		public bool Disable { get; set; }
		internal CostMove()
		{ 
			DepartmentName = string.Empty;
			DestinationNumber = string.Empty;
			CostCenterNumber = string.Empty;
			Disable = false;
		}
		internal CostMove(string inEncodeString)
		{
			EncodeString= inEncodeString;
		}
		internal string EncodeString
		{
			get {
				BSTRX aBSTR = new BSTRX(4);
				aBSTR[0] = DepartmentName;
				aBSTR[1] = DestinationNumber;
				aBSTR[2] = CostCenterNumber;
				aBSTR[3] = Disable.ToString();
				return aBSTR.Plain;
			}
			// Field order must match the getter, and Disable must read "True" or "False", ignoring
			// case, or bool.Parse throws.
			private set {
				BSTRX aBSTR = new BSTRX(value, BSTRX.StringStyle.Plain);
				DepartmentName = aBSTR[0];
				DestinationNumber = aBSTR[1];
				CostCenterNumber = aBSTR[2];
				Disable = bool.Parse(aBSTR[3]);
			}
		}
		/// <summary>
		/// All four fields must match exactly, with case-sensitive ordinal string comparison; the
		/// flag comes first among the parameters.
		/// </summary>
		public bool Same(bool inCostMove_Disable, string inCostMove_DepartmentName, string inCostMove_DestinationNumber, string inCostMove_CostCenterNumber)
		{
			if (DepartmentName != inCostMove_DepartmentName)
			{
				return false;
			}
			if (DestinationNumber != inCostMove_DestinationNumber)
			{
				return false;
			}
			if (CostCenterNumber != inCostMove_CostCenterNumber)
			{
				return false;
			}
			if (Disable != inCostMove_Disable)
			{
				return false;
			}
			return true;
		}
	}
}
