/*
 * Reads shared resources for one owner over REST: public and private modules, AWS and Azure
 * certificates, and calendars. Each request is built from the owner code stored at construction
 * and sent through the shared UCSRestClient. The response content is then turned into a Json
 * object. A BadRequest whose error code is one of the listed ones becomes null; any other
 * BadRequest is thrown as the result's BRGRestException. The by-name certificate lookups first
 * list every certificate and then call the by-ID lookup, so each one makes two requests.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Common;
using lorrevia.com.UCS.Json;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Base for the sheet classes. It holds only the REST client and the owner code, so every
    /// lookup below is a fresh request and nothing is cached.
    /// </summary>
    public class ExcelSheetBase
    {
        public UCSRestClient UCSRestClient { get; private set; }
        public string OwnerCD { get; private set; }
        public ExcelSheetBase(UCSRestClient inUCSRestClient, string inOwnerCD)
        {
            UCSRestClient = inUCSRestClient;
            OwnerCD = inOwnerCD;
        }

        #region Get Common Resource

        /// <summary>
        /// Public and private modules differ only in the URL segment, PublicModules versus Modules.
        /// Both use the dated lb4api path and return null on E9622.
        /// </summary>
        public JsonModule GetJsonPublicModule(String inModuleKey)
        {
            String url = String.Format("/lb4api/2019-01-10/Owners/cd@{0}/PublicModules/{1}", OwnerCD, inModuleKey);
            UCSResultInfo resultInfo = UCSRestClient.Get(url);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9622)
                {
                    // 該当するモジュールは存在しません。
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            return JsonModule.GetObject(resultInfo.Content);
        }

        public JsonModule GetJsonPrivateModule(String inModuleKey)
        {
            String url = String.Format("/lb4api/2019-01-10/Owners/cd@{0}/Modules/{1}", OwnerCD, inModuleKey);
            UCSResultInfo resultInfo = UCSRestClient.Get(url);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9622)
                {
                    // 該当するモジュールは存在しません。
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            return JsonModule.GetObject(resultInfo.Content);
        }

        public JsonAWSCertificate GetAWSCertificateFromID(String inCertificateID)
        {
            return GetAWSCertificateFromID(inCertificateID, null);
        }

        /// <summary>
        /// The password is sent as the CredentialPassword argument only when it is non-empty, so
        /// null and "" both request the certificate without one. E6002 and E6006 both yield null,
        /// so from the return value a caller cannot tell an unknown ID from a wrong password.
        /// </summary>
        public JsonAWSCertificate GetAWSCertificateFromID(String inCertificateID, String inPassword)
        {
            Dictionary<String, String> arguments = new Dictionary<String, String>();
            if (String.IsNullOrEmpty(inPassword) == false)
            {
                arguments.Add("CredentialPassword", inPassword);
            }

            String url = String.Format("/api/2014-11-23/Owners/cd@{0}/AWSCertificates/{1}", OwnerCD, inCertificateID);
            UCSResultInfo resultInfo = UCSRestClient.Get(url, arguments);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E6002)
                {
                    // CertificateIDがありません
                    return null;
                }
                else if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E6006)
                {
                    // CredentialPasswordが正しくありません
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            return JsonAWSCertificate.GetObject(resultInfo.Content);
        }

        public JsonAWSCertificate GetAWSCertificateFromName(String inCertificateName)
        {
            return GetAWSCertificateFromName(inCertificateName, null);
        }

        /// <summary>
        /// Resolves a name to an ID. It lists the owner's certificates without a password and takes
        /// the first whose CertificateName equals the given name using C# string equality, which is
        /// ordinal and case-sensitive. It then fetches that certificate by ID with the password.
        /// For example, asking for "prod" does not match "Prod", and the result is null.
        /// </summary>
        public JsonAWSCertificate GetAWSCertificateFromName(String inCertificateName, String inPassword)
        {
            String url = String.Format("/api/2014-11-23/Owners/cd@{0}/AWSCertificates", OwnerCD);
            UCSResultInfo resultInfo = UCSRestClient.Get(url);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E6002)
                {
                    // CertificateIDはありません
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            foreach (JsonAWSCertificate jsonAWSCertificate in JsonAWSCertificates.GetObject(resultInfo.Content).AWSCertificates)
            {
                if (jsonAWSCertificate.CertificateName == inCertificateName)
                {
                    // The password is only used on this second request. A wrong password here
                    // makes the by-ID call return null, the same result as a name that is not
                    // found.
                    return GetAWSCertificateFromID(jsonAWSCertificate.CertificateID, inPassword);
                }
            }

            // No name matched, which includes an empty certificate list.
            return null;
        }

        public JsonAzureCertificate GetAzureCertificateFromID(String inCertificateID)
        {
            return GetAzureCertificateFromID(inCertificateID, null);
        }

        /// <summary>
        /// Same argument handling and null results as the AWS by-ID lookup: CredentialPassword is
        /// sent only when non-empty, and E6002 or E6006 give null.
        /// </summary>
        public JsonAzureCertificate GetAzureCertificateFromID(String inCertificateID, String inPassword)
        {
            Dictionary<String, String> arguments = new Dictionary<String, String>();
            if (String.IsNullOrEmpty(inPassword) == false)
            {
                arguments.Add("CredentialPassword", inPassword);
            }

            String url = String.Format("/api/2014-11-23/Owners/cd@{0}/AzureCertificates/{1}", OwnerCD, inCertificateID);
            UCSResultInfo resultInfo = UCSRestClient.Get(url, arguments);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E6002)
                {
                    // CertificateIDがありません
                    return null;
                }
                else if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E6006)
                {
                    // CredentialPasswordが正しくありません
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            return JsonAzureCertificate.GetObject(resultInfo.Content);
        }

        public JsonAzureCertificate GetAzureCertificateFromName(String inDisplayName)
        {
            return GetAzureCertificateFromName(inDisplayName, null);
        }

        /// <summary>
        /// Matches on DisplayName rather than a certificate name. The first equal entry is fetched
        /// again by ID with the password, and no match returns null.
        /// </summary>
        public JsonAzureCertificate GetAzureCertificateFromName(String inDisplayName, String inPassword)
        {
            String url = String.Format("/api/2014-11-23/Owners/cd@{0}/AzureCertificates", OwnerCD);
            UCSResultInfo resultInfo = UCSRestClient.Get(url);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E6002)
                {
                    // CertificateIDはありません
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            foreach (JsonAzureCertificate jsonAzureCertificate in JsonAzureCertificates.GetObject(resultInfo.Content).AzureCertificates)
            {
                if (jsonAzureCertificate.DisplayName == inDisplayName)
                {
                    return GetAzureCertificateFromID(jsonAzureCertificate.CertificateID, inPassword);
                }
            }

            return null;
        }
        #endregion

        #region Get API01 Resource

        /// <summary>
        /// Calendars are addressed by code with the cd@ prefix on the older dated api path. E4502
        /// returns null and other BadRequest codes are thrown.
        /// </summary>
        public JsonCalendar GetCalendar(String inCalendarCD)
        {
            String url = String.Format("/api/2014-11-23/Owners/cd@{0}/Calendars/cd@{1}", OwnerCD, inCalendarCD);
            UCSResultInfo resultInfo = UCSRestClient.Get(url);
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E4502)
                {
                    //  該当するカレンダーが存在しません
                    return null;
                }
                throw resultInfo.BRGRestException;
            }

            return JsonCalendar.GetObject(resultInfo.Content);
        }

        #endregion

    }
}
