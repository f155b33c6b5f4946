/*
 * Turns rowversion bytes read from the database into a number that can be compared and cast to
 * ulong, and turns the number back into bytes.
 */
namespace MSWData
{
    /// <summary>
    /// An SQL Server rowversion: eight bytes, the most significant first, read as one unsigned
    /// number. Two versions are equal when their numbers are.
    /// </summary>
    public class SQLRowVersion
    {
        private readonly ulong value;

        public SQLRowVersion(ulong value)
        {
            this.value = value;
        }

        /// <summary>
        /// Each byte is shifted in from the right, so {1,…,8} gives 0x0102030405060708 and {1,2}
        /// gives 0x0102. Beyond eight bytes the leading ones are shifted out.
        /// </summary>
        public SQLRowVersion(byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                value = (value << 8) | b;
            }
        }

        public byte[] bytevalue
        {
            get
            {
                var bytes = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    // At i = 0 the shift is 56, so the top byte comes first.
                    bytes[i] = (byte)(value >> (56 - 8 * i));
                }
                return bytes;
            }
        }

        /// <summary>
        /// A null array gives null here; the constructor itself would throw on null.
        /// </summary>
        public static explicit operator SQLRowVersion(byte[] bytes) => bytes == null ? null : new SQLRowVersion(bytes);

        /// <summary>
        /// Casting a null version throws, since value is read from it.
        /// </summary>
        public static explicit operator ulong(SQLRowVersion version) => version.value;

        public override bool Equals(object obj) => obj is SQLRowVersion other && other.value == value;

        public override int GetHashCode() => value.GetHashCode();

        /// <summary>
        /// Null equals only null, so either side may be null.
        /// </summary>
        public static bool operator ==(SQLRowVersion v1, SQLRowVersion v2) => v1 is null ? v2 is null : v1.Equals(v2);

        public static bool operator !=(SQLRowVersion v1, SQLRowVersion v2) => !(v1 == v2);
    }
}
