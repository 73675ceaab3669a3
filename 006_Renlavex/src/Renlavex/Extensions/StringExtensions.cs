/*
 * Adds and strips the Position naming suffix, so "Chair" becomes "ChairPosition" and
 * "ChairPosition" becomes "Chair" again.
 */
using System;
using UnityEngine;

namespace Renlavex.Extensions {
    public static class StringExtensions {
        private const string NamingConvention = "Position";

        public static string ToPosition(this string value) {
            return value + NamingConvention;
        }

        public static string ToAssociatedObject(this string value) {
            return value.Replace(NamingConvention, string.Empty);
        }

        /// <summary>
        /// Appends Hair, so "Brown" gives "BrownHair".
        /// </summary>
        public static string ToHair(this string value) {
            return string.Format("{0}Hair", value);
        }
    }
}
