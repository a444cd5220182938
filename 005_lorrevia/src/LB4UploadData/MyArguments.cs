/*
 * Reads and checks the command-line switches on top of MyArgumentsBase2. Exactly one of -sid or
 * -tid must be given; the value is upper-cased and must pass the unformatted GUID check. -if must
 * name an existing folder. All checks run in the constructor, so bad input throws
 * EXEArgumentsErrorException before the object is used. StepInstanceID has a public setter so
 * Program can fill it in from the transport record when only -tid was given.
 */
using System.Collections.Generic;
using System.IO;

using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;

namespace LB4UploadData
{
    public class MyArguments : MyArgumentsBase2
    {
        private const string c_TransportID = "-tid";
        private string m_TransportID = null;
        public string TransportID
        {
            get
            {
                return m_TransportID;
            }
        }

        private const string c_StepInstanceID = "-sid";
        private string m_StepInstanceID = null;
        public string StepInstanceID
        {
            get
            {
                return m_StepInstanceID;
            }
            set
            {
                m_StepInstanceID = value;
            }
        }

        private const string c_InputFolderPath = "-if";
        private DirectoryInfo m_InputFolderInfo = null;
        public DirectoryInfo InputFolderInfo
        {
            get
            {
                return m_InputFolderInfo;
            }
        }

        public MyArguments()
        {
            // The two IDs are checked together because they exclude each other; the folder check
            // runs only after they pass.
            doGetStepInstanceID( EXEArguments[c_StepInstanceID], EXEArguments[c_TransportID] );

            doGetInputFolder( EXEArguments[c_InputFolderPath] );
        }

        protected override void AddArgumentDictionary( Dictionary<string, string> inArgumentDictionary )
        {
            // Both IDs are registered with string.Empty, and doGetStepInstanceID uses
            // IsNullOrEmpty to decide which one was supplied.
            inArgumentDictionary.Add( c_StepInstanceID, string.Empty );
            inArgumentDictionary.Add( c_TransportID, string.Empty );

            //アップロードフォルダーは必須
            inArgumentDictionary.Add( c_InputFolderPath, null );
        }

        /// <summary>
        /// Neither ID given throws, only -tid sets TransportID, only -sid sets StepInstanceID, and
        /// both given throws. For example, a lower-case -sid is upper-cased before the GUID check,
        /// so the case typed on the command line does not matter.
        /// </summary>
        private void doGetStepInstanceID( string inStepInstanceID, string inTransportID )
        {
            if ( string.IsNullOrEmpty( inStepInstanceID ) )
            {
                if ( string.IsNullOrEmpty( inTransportID ) )
                {
                    throw new EXEArgumentsErrorException( "Not Spacified -sid and -tid" );
                }

                // The value is stored upper-cased before it is checked, so later request paths
                // always use the upper-case form.
                m_TransportID = inTransportID.ToUpper();

                if ( GUID.CheckGUIDString_UnFormat( m_TransportID ) == false )
                {
                    throw new EXEArgumentsErrorException( "Invalid -tid" );
                }
            }
            else
            {
                if ( string.IsNullOrEmpty( inTransportID ) == false )
                {
                    throw new EXEArgumentsErrorException( "Spacified -sid and -tid" );
                }

                m_StepInstanceID = inStepInstanceID.ToUpper();

                if ( GUID.CheckGUIDString_UnFormat( m_StepInstanceID ) == false )
                {
                    throw new EXEArgumentsErrorException( "Invalid -sid" );
                }
            }
        }

        private void doGetInputFolder( string inValue )
        {
            // CheckFolderPath fills m_InputFolderInfo through out; any result other than OK is
            // rejected before Exists is read.
            if ( FileControl.CheckFolderPath( inValue, out m_InputFolderInfo ) != CheckPathResultCode.OK )
            {
                throw new EXEArgumentsErrorException( "Invalid -if" );
            }

            if ( m_InputFolderInfo.Exists == false )
            {
                throw new EXEArgumentsErrorException( "Not Found Folder -if" );
            }
        }
    }
}
