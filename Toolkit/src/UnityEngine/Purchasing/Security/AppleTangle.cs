using System;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        public static byte[] Data() {
            if (IsPopulated == false)
                return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
        /// <summary>
        /// Decoded from Base64 once, in the static initializer, so a malformed string would surface
        /// as a type-initialization failure on first use of the class, not inside Data().
        /// </summary>
        private static byte[] data = Convert.FromBase64String("alxjam85cX9tbZNoaVxvbW2TXHHjH+0Mqnc3ZUP+3pQoJJwMVPJ5mUbqJOqbYW1taWlsXA5dZ1xlam85QEwPCR4YBQoFDw0YCUwcAwAFDxVZXl1YXF9aNnthX1lcXlxVXl1YXCkScyAHPPot5agYDmd87y3rX+btelx4am85aG9/YS0cHAAJTD4DAxhMLy1c7m1OXGFqZUbqJOqbYW1tbcSwEk5Zpkm5tWO6B7jOSE99m83AtVoTres5tcv11V4ul7S5HfISzT5z/bdyKzyHaYEyFehBh1rOOyA5gGpvOXFiaHpoeEe8BSv4GmWSmAfha4ARVe/nP0y/VKjd0/YjZgeTR5BpbG/ubWNsXO5tZm7ubW1siP3FZVFKC0zmXwabYe6jsofPQ5U/BjcICFlPeSd5NXHf+Jua8PKjPNatNDxMDQIITA8JHhgFCgUPDRgFAwJMHN1cNIA2aF7gBN/jcbIJH5MLMgnQ7HhHvAUr+BplkpgH4UIsypsrIRM1y2llEHssOn1yGL/b509XK8+5A0iOh73bHLNjKY1Lpp0BFIGL2Xt7GAUKBQ8NGAlMDhVMDQIVTBwNHhjndeWylScAmWvHTlxuhHRSlDxlvxZc7m0aXGJqbzlxY21tk2hob25tHg0PGAUPCUwfGA0YCQEJAhgfQlwOAAlMHxgNAggNHghMGAkeAR9MDSW0GvNfeAnNG/ilQW5vbWxtz+5t0pgf94K+CGOnFSNYtM5SlRSTB6QYBAMeBRgVXXpceGpvOWhvf2EtHPnyFmDIK+c3uHpbX6eoYyGieAW92VbBmGNibP5n3U16Qhi5UGG3DnqldR6ZMWK5EzP3nklv1jnjITFhnRwACUw+AwMYTC8tXHJ7YVxaXFheHAAJTC8JHhgFCgUPDRgFAwJMLRkTLcT0lb2mCvBIB328z9eId0avc0pcSGpvOWhnf3EtHBwACUwvCR4YQ1ztr2pkR2ptaWlrbm5c7dp27d8L42TYTJunwEBMAxzaU21c4Nsvo+5tbGplRuok6psPCGltXO2eXEZqY/FRn0clRHakkqLZ1WK1MnC6p1FCLMqbKyETZDJcc2pvOXFPaHRceqwPXxubVmtAOoe2Y01ittYfdSPZPgkABQ0CDwlMAwJMGAQFH0wPCR5oan9uOT9df1x9am85aGZ/Zi0cHF9aNlwOXWdcZWpvOWhqf245P11/XO5o11zub8/Mb25tbm5tblxhamVcfWpvOWhmf2YtHBwACUwlAg9CXRsbQg0cHAAJQg8DAUMNHBwACQ8NTAMKTBgECUwYBAkCTA0cHAAFDw0ACUwlAg9CXUpcSGpvOWhnf3EtHHPp7+l39VErW57F9yziQLjd/H60WvUgQRTbgeD3sJ8b954avhtcI60VTA0fHxkBCR9MDQ8PCRwYDQIPCQUKBQ8NGAUDAkwtGRgEAx4FGBVdZEdqbWlpa25tenIEGBgcH1ZDQxvHzx3+Kz85rcNDLd+Ul48coYrPIGQyXO5tfWpvOXFMaO5tZFzubWhcYWplRuok6pthbW1paWxv7m1tbDACCEwPAwIIBRgFAwIfTAMKTBkfCdt30f8uSH5Gq2Nx2iHwMg+kJ+x7PMbmubaIkLxla1vcGRlN");
        private static int[] order = new int[] { 29,55,55,44,7,25,12,13,54,58,15,30,51,14,56,20,45,26,32,52,53,39,45,28,46,42,27,50,42,32,42,52,51,56,50,53,37,39,50,45,52,57,50,55,54,51,58,51,57,54,54,57,52,54,54,58,56,57,58,59,60 };
        private static int key = 108;

        /// <summary>
        /// Static readonly and set at its declaration, so the null branch in Data() is not reached
        /// with this value.
        /// </summary>
        public static readonly bool IsPopulated = true;
    }
}
