// Stand-ins for the maker's MqCenInt, MqCenSharedRes and MqCenUtilsNET, which hide a password in a resource and
// decrypt it. They hold no strings and decode nothing: each throws, and the caller's own default is used.
using System;

namespace MqCenInt
{
    public interface IMqCenSharedRes
    {
        String GetResString(int iID, int iParam1, int iParam2, Object oParam3);
    }
}

namespace MqCenSharedRes
{
    public class CMqCenSharedRes : MqCenInt.IMqCenSharedRes
    {
        public String GetResString(int iID, int iParam1, int iParam2, Object oParam3)
        {
            throw new NotSupportedException("The shared resources are not available here");
        }
    }
}

namespace MqCenUtilsNET
{
    public static class MqCenUtils
    {
        public static String Decrypt(String sText)
        {
            throw new NotSupportedException("Decryption is not available here");
        }
    }
}
