/*
 * Cost record for a person with a department name, person name and mail address, encoded to and
 * from a three-field BSTRX string like CostMove. EditPersonName builds a display name that puts
 * the department in parentheses before the person name.
 */
using System;
using System.Linq;
using System.Text;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.BCL.DB
{
    public class CostPerson
    {
        public string DepartmentName { get; set; }          //部門名（通常は支社部門＋支社部門）全角カッコを含まず。および、前後にスペースを使うことも不可
        public string PersonName { get; set; }              //個人名
        public string EditPersonName()
        {
            return EditPersonName(this.DepartmentName, this.PersonName);
        }
        public static string EditPersonName(string inDepartmentName, string inPersonName)
        {
            StringBuilder sb = new StringBuilder();

            // Trim on a null argument throws, so both names must be non-null. A blank department
            // is dropped entirely.
            string dname = inDepartmentName.Trim();
            if (string.IsNullOrEmpty(dname) == false)
            {
                dname = dname.Replace("（", "(");
                dname = dname.Replace("）", ")");
                // Full-width parentheses become ASCII first, so an already wrapped name is not
                // wrapped twice. Department Sales with person Clerk gives (Sales)Clerk, and a
                // department written as （Sales） gives the same result.
                if (CheckMethod.RegularExpression(dname, "^\\(.*\\)$", true) == true)
                {
                    sb.Append(dname);
                }
                else
                {
                    sb.Append("(");
                    sb.Append(dname);
                    sb.Append(")");
                }
            }

            // No separator is added between the closing parenthesis and the person name.
            sb.Append(inPersonName.Trim());


            return sb.ToString();
        }
        public string MailAddr { get; set; }                    //メールアドレス

        internal CostPerson()
        {
            this.DepartmentName = string.Empty;
            this.PersonName = string.Empty;
            this.MailAddr = string.Empty;
        }
        internal CostPerson(string inEncodeString)
        {
            this.EncodeString = inEncodeString;
        }
        internal string EncodeString
        {
            get
            {
                BSTRX bstrx = new BSTRX(3);
                bstrx[0] = this.DepartmentName;
                bstrx[1] = this.PersonName;
                bstrx[2] = this.MailAddr;
                return bstrx.Plain;
            }
            private set
            {
                BSTRX bstrx = new BSTRX(value, BSTRX.StringStyle.Plain);
                DepartmentName = bstrx[0];
                PersonName = bstrx[1];
                MailAddr = bstrx[2];
            }
        }
        /// <summary>
        /// Compares the raw stored fields exactly rather than the edited name, so (Sales) and Sales
        /// count as different departments.
        /// </summary>
        public bool Same(string inDepartmentName, string inPersonName, string inMailAddr)
        {
            if (this.DepartmentName != inDepartmentName)
            {
                return false;
            }
            if (this.PersonName != inPersonName)
            {
                return false;
            }
            if (this.MailAddr != inMailAddr)
            {
                return false;
            }
            return true;
        }
    }
}
