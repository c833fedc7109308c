namespace Peak.Classes
{
    /// <summary>
    /// Helpers for byte arrays
    /// </summary>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Copies a part of an array
        /// </summary>
        /// <param name="source">Array to copy from</param>
        /// <param name="offset">Index of the first byte to copy</param>
        /// <param name="count">Number of bytes to copy</param>
        /// <returns>The copied bytes</returns>
        public static byte[] GetBytes(this byte[] source, int offset, int count)
        {
            byte[] result = new byte[count];
            Array.Copy(source, offset, result, 0, count);
            return result;
        }
    }
}
