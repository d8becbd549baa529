// Stand-in for the maker's MqUtilsNET library, which can't be had here: MqEventLog writes each entry as a line
// on standard error instead of the Windows event log; VNIniMgr hands on to the ini-parser-netstandard package.
using System;
using IniParser;
using IniParser.Model;

namespace MqUtilsNET
{
    public static class MqEventLog
    {
        public enum EventLogLevel
        {
            OnAll
        }

        public static void LogError(Exception ex)
        {
            Console.Error.WriteLine("Error: " + ex.GetType().Name + ": " + ex.Message);
        }

        public static void LogWarning(String sMsg)
        {
            Console.Error.WriteLine("Warning: " + sMsg);
        }

        public static void LogInformation(String sMsg)
        {
            Console.Error.WriteLine("Information: " + sMsg);
        }

        public static void LogInformation(String sMsg, EventLogLevel eLevel)
        {
            LogInformation(sMsg);
        }
    }

    public class VNIniMgr
    {
        private IniData m_oData;

        public VNIniMgr(String sFile)
        {
            m_oData = new FileIniDataParser().ReadFile(sFile);
        }

        public String Read(String sKey, String sSection)
        {
            return m_oData[sSection]?[sKey] ?? "";
        }
    }
}
