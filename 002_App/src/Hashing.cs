namespace App
{
    /// <summary>
    /// Byte encoding of the details file. Each byte is combined with a key that depends only on
    /// its position, so a second call restores the original bytes.
    /// </summary>
    public static class Hashing
    {
        public static byte[] ScrambleBytes(byte[] bytes)
        {
            byte[] result = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                result[i] = (byte)(bytes[i] ^ (i * 7 + 0x5A));
            }

            return result;
        }
    }
}
