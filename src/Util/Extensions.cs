/*
 * Small extension helpers for enums, strings, numbers and dates. Each is a one-line conversion or
 * test that shares no state with the others.
 */
using Entity;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Util.Extensions
{
    public static class Extensions
    {
        public static int toInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        public static int toInt(this string value)
        {
            int ret;
            // Any text int.TryParse rejects gives 0, including null, empty or an out-of-range
            // "99999999999".
            return int.TryParse(value, out ret) ? ret : 0;
        }

        public static bool isNotZero(this int value)
        {
            return value != 0;
        }

        /// <summary>
        /// Invariant culture keeps the separators fixed, as in 2026-01-02 03:04:05, which is the
        /// form the tests expect in alterado_apos.
        /// </summary>
        public static string toStringFormatURL(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static bool isNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Cuts the text to tamanho characters, so "abcdef" with 3 gives "abc". Null or shorter
        /// text comes back unchanged, and a negative tamanho makes Substring throw.
        /// </summary>
        public static string formatMaxLenght(this string value, int tamanho)
        {
            if (value == null || value.Length <= tamanho)
                return value;

            return value.Substring(0, tamanho);
        }

        /// <summary>
        /// Uses the member's DescriptionAttribute text if it has one, otherwise the enum name.
        /// </summary>
        public static string toStringDescription(this Enum value)
        {
            var campo = value.GetType().GetField(value.ToString());
            var descricao = (DescriptionAttribute)Attribute.GetCustomAttribute(campo, typeof(DescriptionAttribute));
            return descricao == null ? value.ToString() : descricao.Description;
        }

        /// <summary>
        /// Midpoints round away from zero, so 12.345 at two places gives 12.35 and -2.5 at zero
        /// places gives -3.
        /// </summary>
        public static decimal getRound(this decimal value, int casas)
        {
            return Math.Round(value, casas, MidpointRounding.AwayFromZero);
        }

        public static bool isGreaterThanZero(this decimal value)
        {
            return value > 0;
        }

        public static decimal toPositiveValue(this decimal value)
        {
            return Math.Abs(value);
        }

        public static bool isApagado(this StatusRegistro status)
        {
            return status == StatusRegistro.Apagado;
        }
    }
}
