/*
 * Holds one cost contact made of department name, person name and mail address, and converts it to
 * and from a three-item BSTRX Plain string. EditPersonName builds a display form with the
 * department in parentheses before the person name. Same compares all three stored fields.
 */
using System;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.BCL.DB
{
    public class CostPerson
    {
        public string DepartmentName{get;set;}
        
        public string PersonName{get;set;}

        public string EditPersonName()
        {
            return EditPersonName(DepartmentName,PersonName);
        }
        
        /// <summary>
        /// Trims the department and turns full-width parentheses into ASCII ones. Parentheses are
        /// added unless the text already passes the ^\(.*\)$ check, and a blank department adds
        /// nothing. The trimmed person name follows with no separator, so " （Sales） " and " P "
        /// give "(Sales)P", and "Sales" gives the same. Both arguments must be non-null because
        /// Trim is called on them.
        /// </summary>
        public static string EditPersonName(string inDepartmentName,string inPersonName)
        {
            var tSB = new System.Text.StringBuilder();
            var tEditedDepartmentName = inDepartmentName.Trim();
            if(!string.IsNullOrEmpty(tEditedDepartmentName))
            {
                tEditedDepartmentName = tEditedDepartmentName.Replace("（","(");
                tEditedDepartmentName = tEditedDepartmentName.Replace("）",")");
                if(CheckMethod.RegularExpression(tEditedDepartmentName,@"^\(.*\)$",true))
                {
                    tSB.Append(tEditedDepartmentName);
                }
                else
                {
                    tSB.Append("(");
                    tSB.Append(tEditedDepartmentName);
                    tSB.Append(")");
                }
            }

            tSB.Append(inPersonName.Trim());

            return tSB.ToString();
        }

        public string MailAddr{get;set;}
        
        internal CostPerson()
        {
            DepartmentName = string.Empty;
            PersonName = string.Empty;
            MailAddr = string.Empty;
        }
        
        /// <summary>
        /// Expects the order EncodeString writes: department, person, mail address.
        /// </summary>
        internal CostPerson(string inEncodeString)
        {
            EncodeString = inEncodeString;
        }
        
        internal string EncodeString
        {
            get
            {
                var tBSTRX = new BSTRX(3);
                tBSTRX[0] = DepartmentName;
                tBSTRX[1] = PersonName;
                tBSTRX[2] = MailAddr;

                return tBSTRX.Plain;
            }
            private set
            {
                var tBSTRX = new BSTRX(value,BSTRX.StringStyle.Plain);
                DepartmentName = tBSTRX[0];
                PersonName = tBSTRX[1];
                MailAddr = tBSTRX[2];
            }
        }

        /// <summary>
        /// True only when all three fields equal the arguments under ordinal, case-sensitive
        /// comparison, so text that differs only in surrounding spaces does not match.
        /// </summary>
        public bool Same(string inDepartmentName,string inPersonName,string inMailAddr)
        {
            if(DepartmentName != inDepartmentName)
            {
                return false;
            }

            if(PersonName != inPersonName)
            {
                return false;
            }

            if(MailAddr != inMailAddr)
            {
                return false;
            }
            
            return true;
        }
    }
}
