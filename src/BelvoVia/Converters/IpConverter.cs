/*
 * Takes a dotted address string and returns its first three dot-separated parts joined again with
 * dots.
 */
using System;

namespace BelvoVia.Converters
{
    public class IpConverter
    {
        /// <summary>
        /// Opitando por dividir uma string
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns>192.168.25</returns>
        public static string GetPrefix(string ipAddress)
        {
            string[] ipColeta = ipAddress.Split('.');
            if (ipColeta.Length >= 3)
            {
                return ipColeta[0] + '.' + ipColeta[1] + '.' + ipColeta[2];
            }
            return null;
        }
    }
}
