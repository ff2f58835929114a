using System;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        public static byte[] Data() {
            if (IsPopulated == false)
                return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
        private static byte[] data = Convert.FromBase64String("TY9iBuiYnP3s0LdVOTeIPCQJwraTj4IeSn+2vPy4b3rfF9cU7McXi5a98spSwpiN8+A1AQYIW+TsxeUjI/1mWs9XhqLqv+qztnQOmKPHjDAdRCB2+NTU3naPDDzUi/mBzlGtkhXFvb2M3s0cVpjKC+t6uSBB8KzeoYSEm0e4c8GFRpSKl9/ple2OmR1zwUJhc05FSmnFC8W0TkJCQkZDQBKQ9vAsIFiDPdPFlx8HCPFD23jz10yu8/TFdSzFpuP3hgguHWU2ppqQtKToUcIBui7bhkGg1LY8pc1IYsFCTENzwUJJQcFCQkPzDC2LbsUy0NmY1mXRAhrGArUa7N/rWKMlT5zXAGXHUglUxDI/36hdZn4UxGVdAJhwwfLb10sS2kFAQkNC");
        private static int[] order = new int[] { 13,7,2,3,4,9,9,13,9,9,12,13,13,13,14 };
        private static int key = 67;

        /// <summary>
        /// Always true here, so Data never returns null.
        /// </summary>
        public static readonly bool IsPopulated = true;
    }
}
