// Stand-in for Unity IAP's Obfuscator: decodes nothing and gives the data back unchanged.
namespace UnityEngine.Purchasing.Security
{
	public static class Obfuscator
	{
		public static byte[] DeObfuscate(byte[] data, int[] order, int key)
		{
			return data;
		}
	}
}
