// Stands in for SQL Server: speaks just enough TDS for System.Data.SqlClient to log in and run
// commands. It executes nothing and checks nothing (any login is accepted, encryption is not
// offered); each SQL batch is acknowledged and its text written to standard output, followed by a
// "GO" line, so that a user can read what was sent.
// Start: dotnet SqlServer.dll <host> <port>. stubs/start.sh does this, writing the output to
// stubs/run/sqlserver.log.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SqlServer
{
    public class Program
    {
        // TDS packet types.
        private const byte c_SQLBatch = 0x01;
        private const byte c_TabularResult = 0x04;
        private const byte c_Login7 = 0x10;
        private const byte c_PreLogin = 0x12;

        private static readonly object s_Lock = new object();

        public static void Main(string[] inArgs)
        {
            TcpListener aListener = new TcpListener(IPAddress.Parse(inArgs[0]), int.Parse(inArgs[1]));
            aListener.Start();
            while (true)
            {
                TcpClient aClient = aListener.AcceptTcpClient();
                Task.Run(() => doServe(aClient));
            }
        }

        /// <summary>
        /// Answers one connection's messages until the client hangs up.
        /// </summary>
        private static void doServe(TcpClient inClient)
        {
            using (inClient)
            using (NetworkStream aStream = inClient.GetStream())
            {
                try
                {
                    byte aType;
                    byte[] aMessage;
                    while ((aMessage = doReadMessage(aStream, out aType)) != null)
                    {
                        byte[] aAnswer = doDone();
                        switch (aType)
                        {
                            case c_PreLogin:
                                aAnswer = doPreLoginAnswer();
                                break;
                            case c_Login7:
                                aAnswer = doConcat(doLoginAck(), aAnswer);
                                break;
                            case c_SQLBatch:
                                // ALL_HEADERS comes first; its first 4 bytes give its whole length.
                                int aHeaders = BitConverter.ToInt32(aMessage, 0);
                                string aText = Encoding.Unicode.GetString(aMessage, aHeaders, aMessage.Length - aHeaders);
                                lock (s_Lock)
                                {
                                    Console.WriteLine(aText.TrimEnd() + Environment.NewLine + "GO");
                                }
                                break;
                        }
                        doWritePacket(aStream, c_TabularResult, aAnswer);
                    }
                }
                catch (IOException)
                {
                    // The client hung up mid-message.
                }
            }
        }

        /// <summary>
        /// Reads the packets of one message (status bit 0x01 marks the last); null at the end of the stream.
        /// </summary>
        private static byte[] doReadMessage(Stream inStream, out byte outType)
        {
            outType = 0;
            MemoryStream aMessage = new MemoryStream();
            byte[] aHeader = new byte[8];
            do
            {
                if (!doReadFully(inStream, aHeader))
                {
                    return null;
                }
                outType = aHeader[0];
                byte[] aData = new byte[((aHeader[2] << 8) | aHeader[3]) - aHeader.Length];
                if (!doReadFully(inStream, aData))
                {
                    return null;
                }
                aMessage.Write(aData, 0, aData.Length);
            }
            while ((aHeader[1] & 0x01) == 0);
            return aMessage.ToArray();
        }

        private static bool doReadFully(Stream inStream, byte[] inBuffer)
        {
            int aRead = 0;
            while (aRead < inBuffer.Length)
            {
                int aCount = inStream.Read(inBuffer, aRead, inBuffer.Length - aRead);
                if (aCount == 0)
                {
                    return false;
                }
                aRead += aCount;
            }
            return true;
        }

        private static void doWritePacket(Stream inStream, byte inType, byte[] inData)
        {
            int aLength = inData.Length + 8;
            byte[] aHeader = { inType, 0x01, (byte)(aLength >> 8), (byte)aLength, 0, 0, 1, 0 };
            inStream.Write(doConcat(aHeader, inData), 0, aLength);
        }

        /// <summary>
        /// PRELOGIN answer: VERSION, ENCRYPTION = not supported, INSTOPT, THREADID (empty), MARS = 0.
        /// </summary>
        private static byte[] doPreLoginAnswer()
        {
            byte[][] aOptions =
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 },
            };
            MemoryStream aList = new MemoryStream();
            MemoryStream aData = new MemoryStream();
            int aOffset = aOptions.Length * 5 + 1;
            for (int i = 0; i < aOptions.Length; i++)
            {
                int aStart = aOffset + (int)aData.Length;
                aList.Write(new byte[] { (byte)i, (byte)(aStart >> 8), (byte)aStart, 0, (byte)aOptions[i].Length }, 0, 5);
                aData.Write(aOptions[i], 0, aOptions[i].Length);
            }
            aList.WriteByte(0xFF);
            return doConcat(aList.ToArray(), aData.ToArray());
        }

        /// <summary>
        /// LOGINACK token: interface 1, TDS 7.4, program name, program version.
        /// </summary>
        private static byte[] doLoginAck()
        {
            const string c_Name = "SqlServer stand-in";
            byte[] aBody = doConcat(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)c_Name.Length },
                Encoding.Unicode.GetBytes(c_Name), new byte[] { 15, 0, 0x07, 0xD0 });
            return doConcat(new byte[] { 0xAD, (byte)aBody.Length, (byte)(aBody.Length >> 8) }, aBody);
        }

        /// <summary>
        /// DONE token: final, no row count.
        /// </summary>
        private static byte[] doDone()
        {
            byte[] aDone = new byte[13];
            aDone[0] = 0xFD;
            return aDone;
        }

        private static byte[] doConcat(params byte[][] inParts)
        {
            MemoryStream aAll = new MemoryStream();
            foreach (byte[] aPart in inParts)
            {
                aAll.Write(aPart, 0, aPart.Length);
            }
            return aAll.ToArray();
        }
    }
}
