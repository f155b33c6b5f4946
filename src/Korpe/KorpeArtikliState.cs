/*
 * Holds a count and a SQL row version and gives the pair value equality, so two instances are
 * equal when both fields match.
 */
using System;
using MSWData;

namespace SupervisorDashboards.Korpe
{
    class KorpeArtikliState
    {
        public KorpeArtikliState() { }

        public int cnt { get; set; }

        public SQLRowVersion ver { get; set; }

        /// <summary>
        /// Exposes the version as raw bytes: reading gives null when ver is null, and writing
        /// converts the bytes through SQLRowVersion's cast.
        /// </summary>
        public byte[] verbt
        {
            get => ver?.bytevalue;
            set => ver = (SQLRowVersion)value;
        }

        public override bool Equals(object obj)
        {
            // Matches on the type's simple name before casting.
            if (obj == null || obj.GetType().Name != "KorpeArtikliState") return false;
            KorpeArtikliState c = (KorpeArtikliState)obj;
            return c.cnt == cnt && c.ver == ver;
        }

        public static bool operator ==(KorpeArtikliState k1, KorpeArtikliState k2)
        {
            // Casting to object keeps these null checks from calling this operator again.
            if ((object)k1 == null && (object)k2 == null) return true;
            if ((object)k1 == null || (object)k2 == null) return false;
            return k1.Equals(k2);
        }

        public static bool operator !=(KorpeArtikliState k1, KorpeArtikliState k2)
        {
            if (k1 == null && k2 == null) return false;
            if (k1 == null || k2 == null) return true;
            return !k1.Equals(k2);
        }


    }
}
