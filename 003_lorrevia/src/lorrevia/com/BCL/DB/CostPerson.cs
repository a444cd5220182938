/*
 * Holds a person's department, name and mail address, packs them into a BSTRX string and builds a
 * combined name with the department in parentheses before the name.
 */
using lorrevia.com.Bridge.Common;
using System.Text;

namespace lorrevia.com.BCL.DB
{
	public class CostPerson
	{
		public string DepartmentName { get; set; }
		public string PersonName { get; set; }
		public string EditPersonName()
		{
			return EditPersonName(DepartmentName, PersonName);
		}
		/// <summary>
		/// Wraps the department in ASCII parentheses unless already wrapped, then appends the
		/// trimmed name. Example: "Sales" and " Ito " give "(Sales)Ito". Full-width parentheses are
		/// converted first. The department is trimmed before the check. Null input throws.
		/// </summary>
		public static string EditPersonName(string inDepartmentName, string inPersonName)
		{
			StringBuilder aSB = new StringBuilder();

			string aDepartmentName = inDepartmentName.Trim();
			// A blank department adds nothing, so "  " and "Name" give just "Name".
			if (aDepartmentName.Length > 0)
			{
				aDepartmentName = aDepartmentName.Replace("（", "(");
				aDepartmentName = aDepartmentName.Replace("）", ")");
				// Only the first and last characters decide, so "(East)(West)" counts as wrapped
				// and is kept as it is.
				if (CheckMethod.RegularExpression(aDepartmentName, "^\\(.*\\)$", true))
				{
					aSB.Append(aDepartmentName);
				}
				else
				{
					aSB.Append("(");
					aSB.Append(aDepartmentName);
					aSB.Append(")");
				}
			}
			aSB.Append(inPersonName.Trim());
			return aSB.ToString();
		}

		public string MailAddr { get; set; }
		/// <summary>
		/// Empty strings here let EditPersonName run on a new instance without a null exception.
		/// </summary>
		internal CostPerson()
		{
			DepartmentName = string.Empty;
			PersonName = string.Empty;
			MailAddr = string.Empty;
		}
		internal CostPerson(string inEncodeString)
		{
			EncodeString = inEncodeString;
		}
		/// <summary>
		/// Element order 0 department, 1 name, 2 mail must agree between the getter and the setter.
		/// </summary>
		internal string EncodeString
		{
			get {
				BSTRX aBSTR = new BSTRX(3);
				aBSTR[0] = DepartmentName;
				aBSTR[1] = PersonName;
				aBSTR[2] = MailAddr;
				return aBSTR.Plain;
			}
			private set {
				BSTRX aBSTR = new BSTRX(value, BSTRX.StringStyle.Plain);
				DepartmentName = aBSTR[0];
				PersonName = aBSTR[1];
				MailAddr = aBSTR[2];
			}
		}
		/// <summary>
		/// All three fields must match exactly and case-sensitively.
		/// </summary>
		public bool Same(string inDepartmentName, string inPersonName, string inMailAddr)
		{
			if (DepartmentName != inDepartmentName)
			{
				return false;
			}
			if (PersonName != inPersonName)
			{
				return false;
			}
			if (MailAddr != inMailAddr)
			{
				return false;
			}
			return true;
		}
	}
}
