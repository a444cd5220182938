/*
 * Handles command-line arguments for the commands. The constructor registers the accepted switches
 * with their defaults, lets a derived class add its own, parses the process arguments and builds
 * the REST client. It then validates the owner code and exists mode and finally checks the
 * server's compatibility version. Derived classes call the owner and task lookups after
 * construction, and these fill JsonOwner and JsonTask. The task code is stored raw and normalised
 * only when CheckTaskCD runs.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using lorrevia.com.Bridge.Rest;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Common;
using lorrevia.com.UCS.Json;
using lorrevia.com.UCS.Relay.Common;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.LB4.Common
{
    public abstract class MyArgumentsBase
    {
        private EXEArguments m_EXEArguments;
        protected EXEArguments EXEArguments { get { return m_EXEArguments; } }

        private INIRestClient m_INIRestClient;
        public UCSRestClient UCSRestClient { get { return m_INIRestClient.UCSRestClient; } }

        private JsonTask m_JsonTask;
        public JsonTask JsonTask { get { return m_JsonTask; } }

        private JsonOwner m_JsonOwner;
        public JsonOwner JsonOwner { get { return m_JsonOwner; } }

        #region Argument Values

        // -o
        private const String c_OwnerCD = "-o";
        private String m_OwnerCD;
        public String OwnerCD { get { return m_OwnerCD; } }

        // -t
        protected const String c_TaskCD = "-t";
        private String m_TaskCD;
        /// <summary>
        /// The protected setter lets a derived class replace the raw -t value, which CheckTaskCD
        /// then validates.
        /// </summary>
        public String TaskCD { get { return m_TaskCD; } protected set { m_TaskCD = value; } }

        // -ex
        private const String c_ExistsMode = "-ex";
        private EXEArguments.OutputExistsModeCode m_ExistsMode;
        public EXEArguments.OutputExistsModeCode ExistsMode { get { return m_ExistsMode; } }

        #endregion

        protected abstract void AddArguments(Dictionary<String, String> inArgumentDictionary);

        public MyArgumentsBase()
        {
            Dictionary<String, String> dictionary = new Dictionary<String, String>();

            // The INI client's switches are registered first. Dictionary.Add throws on a duplicate
            // key, so neither AddArguments nor the lines below may register a switch that is
            // already present.
            INIRestClient.SetArgumentDictionary(dictionary);

            dictionary.Add(c_OwnerCD, null);
            // The default is stored as text and goes through the same parse as a user-supplied
            // value, so omitting -ex gives Reply.
            dictionary.Add(c_ExistsMode, EXEArguments.OutputExistsModeCode.Reply.ToString());

            // 派生クラスの処理はここ。
            AddArguments(dictionary);

            // 実際に EXE が実行された時の引数を取得する。
            m_EXEArguments = new EXEArguments(dictionary);

            // INIRestClientの生成
            m_INIRestClient = new INIRestClient(m_EXEArguments);

            // 引数チェック

            if (Code_OwnerCD.Check_All(m_EXEArguments[c_OwnerCD], out m_OwnerCD) != Code_OwnerCD.CheckResultCode.OK)
            {
                throw new EXEArgumentsErrorException("Invalid " + c_OwnerCD);
            }

            // Stored as given; it is validated and normalised only when CheckTaskCD runs.
            m_TaskCD = m_EXEArguments[c_TaskCD];

            if (EnumMethod.TryParse<EXEArguments.OutputExistsModeCode>(EXEArguments[c_ExistsMode], true, out m_ExistsMode) != true)
            {
                throw new EXEArgumentsErrorException("Invalid " + c_ExistsMode);
            }

            // Runs last because it needs the UCSRestClient built above. Because this virtual call
            // comes from the base constructor, an override runs before the derived constructor
            // body.
            CheckJsonCompatibilityVersion();
        }

        /// <summary>
        /// Requires the center's fixed version string to equal the command's. A BRGRestException
        /// with NotFound status is accepted only when the command's fixed string is exactly
        /// "01190100". Every other error is rethrown unchanged.
        /// </summary>
        protected virtual void CheckJsonCompatibilityVersion()
        {
            try
            {
                UCSResultInfo resultInfo = UCSRestClient.Get("/lb4api/2019-01-10/CompatibilityVersion");
                if (resultInfo.HttpStatus != System.Net.HttpStatusCode.OK)
                {
                    throw resultInfo.UCSBadRequestException;
                }
                JsonCompatibilityVersion version = JsonCompatibilityVersion.GetObject(resultInfo.Content);
                if (version.VersionFixString != CompatibilityVersion.VersionFixString)
                {
                    throw new EXEArgumentsErrorException("CompatibilityVersion Error/Center:" + version.VersionString + "/Command:" + CompatibilityVersion.VersionString);
                }
            }
            catch (BRGRestException e)
            {
                if (e.BRGResultInfo.HttpStatus != System.Net.HttpStatusCode.NotFound)
                {
                    // 404 以外のエラーはBRGRestExceptionのままスローする。
                    throw;
                }

                if (CompatibilityVersion.VersionFixString != "01190100")
                {
                    throw new EXEArgumentsErrorException("CompatibilityVersion Error/Center:1.19.0 or Less/Command:" + CompatibilityVersion.VersionString);
                }
            }
            catch
            {
                throw;
            }
        }

        protected void CheckTaskCD()
        {
            // m_TaskCD is both the input and the out target, so on success it is replaced by the
            // checked value.
            if (Code_LB4TaskCD.Check(m_TaskCD, out m_TaskCD) != Code_LB4TaskCD.CheckResultCode.OK)
            {
                throw new EXEArgumentsErrorException("Invalid " + c_TaskCD);
            }
        }

        /// <summary>Loads JsonOwner; an invalid or unknown owner code is an argument error.</summary>
        protected void GetJsonOwner()
        {
            UCSResultInfo resultInfo = UCSRestClient.Get(String.Format("/lb4api/2019-01-10/Owners/cd@{0}", OwnerCD));
            if (resultInfo.HttpStatus == System.Net.HttpStatusCode.OK)
            {
                m_JsonOwner = JsonOwner.GetObject(resultInfo.Content);
                return;
            }
            // E9201 and E9202 become argument errors, so they are reported the same way as a bad
            // -o switch. Any other failure keeps the server's exception.
            if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9201)
            {
                throw new EXEArgumentsErrorException("Invalid " + c_OwnerCD);
            }
            if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9202)
            {
                throw new EXEArgumentsErrorException("Owner Not Found");
            }
            throw resultInfo.UCSBadRequestException;
        }

        /// <summary>
        /// Needs OwnerCD and TaskCD to be set. On E9602, JsonTask is left null instead of throwing,
        /// so callers must handle a null JsonTask. Bad owner or task codes become argument errors.
        /// </summary>
        protected void GetJsonTask()
        {
            String url = String.Format("/lb4api/2019-01-10/Owners/cd@{0}/Tasks/cd@{1}", OwnerCD, TaskCD);

            UCSResultInfo resultInfo = UCSRestClient.Get(url);

            if (resultInfo.HttpStatus != System.Net.HttpStatusCode.OK)
            {
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9201)
                {
                    throw new EXEArgumentsErrorException("Invalid " + c_OwnerCD);
                }
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9202)
                {
                    throw new EXEArgumentsErrorException("Owner Not Found");
                }
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9601)
                {
                    throw new EXEArgumentsErrorException("Invalid " + c_TaskCD);
                }
                if (resultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E9602)
                {
                    m_JsonTask = null;
                }
                else
                {
                    throw resultInfo.UCSBadRequestException;
                }
            }
            else
            {
                m_JsonTask = JsonTask.GetObject(resultInfo.Content);
            }
        }
    }
}
