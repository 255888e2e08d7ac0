/*
 * Converts between text, hexadecimal strings, decimal strings, binary digit strings and byte
 * arrays. The methods work independently, except that ConvertirCadenaAsciiAArrayBytes chains the
 * text-to-hex and hex-to-bytes conversions into a fixed 16-byte buffer. Several methods strip
 * spaces and then read two- or three-character groups with Substring, so a remaining length that
 * is not a multiple of the group width throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CapaLogica_Lockers
{
    public class Logica_Hexadecimal
    {
        /// <summary>
        /// Parses the hex text, builds binary digits by repeated division by 2 with each remainder
        /// prepended, then pads to at least eight digits. For example, "A5" gives 165 and then
        /// "10100101", "3" gives "00000011", and "0" skips the loop and becomes "00000000". Values
        /// above FF give more than eight digits, because PadLeft never truncates. Eight-digit input
        /// from 80000000 up parses as a negative number, which also yields "00000000".
        /// </summary>
        public string ConvertirCadenaHexa_A_BinarioCadena(string pHexaST)
        {
            int cociente;
            int Decimal = Int32.Parse(pHexaST, System.Globalization.NumberStyles.HexNumber);
            string BinarioCad = string.Empty;
            while (Decimal > 0) // MIENTRAS EL NRO SEA MAYOR QUE 0
            {
                cociente = Decimal % 2; // SACA EL RESIDUO (EL RESIDUO ES 1 O 0)
                Decimal /= 2; // NRO DIVIDIDO ENTRE 2
                BinarioCad = cociente.ToString() + BinarioCad; // CONCATENA EL RESIDUO AL NROBINARIO
            }
            BinarioCad = BinarioCad.PadLeft(8, '0');
            return BinarioCad;
        }

        public byte[] ConvertirCadenaHexaAArrayByte_2 (string pCadenaHexa)
        {
            // Takes every even index and parses the two characters starting there as one byte, so
            // "0A1F" gives {0x0A, 0x1F}. Spaces are not removed here, and an odd length makes the
            // last Substring throw.
            return Enumerable.Range(0, pCadenaHexa.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(pCadenaHexa.Substring(x, 2), 16)).ToArray();
             
        }

        /// <summary>
        /// Esta funcion convierte de una cadena ascii a una cadena hexa, y además la retorna conteniendo espacios entre los valores hexa
        /// </summary>
        public string ConvertirCadenaAsciiACadenaHexa(string pCadenaAscii, bool flagConEspacios)
        {
            string DatoHexa = "";

            // Spaces are removed before encoding, so spaces in the input are dropped rather than
            // encoded.
            pCadenaAscii = pCadenaAscii.Replace(" ", "");

            byte[] lsDatoASCII = System.Text.Encoding.Default.GetBytes(pCadenaAscii);

            // BitConverter.ToString writes each byte as two uppercase hex digits joined by dashes.
            // For example, "Hi" becomes "48-69", which the branch below turns into "48 69" or
            // "4869".
            DatoHexa = BitConverter.ToString(lsDatoASCII);

            if (flagConEspacios)
            {
                DatoHexa = DatoHexa.Replace("-", " ");
            }
            else
            {
                DatoHexa = DatoHexa.Replace("-", "");
            }
            

            return DatoHexa;
        }

        public string ConvertirCadenaHexaACadenaAscii (string pCadenaHexa)
        {
            pCadenaHexa = pCadenaHexa.Replace(" ", "");
            StringBuilder stOutput = new StringBuilder();
            for (int i = 0; i < pCadenaHexa.Length; i += 2)
            {
                string extract = pCadenaHexa.Substring(i, 2);
                // Each pair becomes the character with that code, so "4869" gives "Hi". An odd
                // digit count makes the last Substring throw.
                stOutput.Append(Convert.ToChar(Convert.ToUInt32(extract, 16)));

            }
            return stOutput.ToString();
        }

        /// <summary>
        /// Esta funcion convierte de una cadena hexa sin espacios a un array de bytes
        /// </summary>
        public byte[] ConvertirCadenaHexaAArrayByte(string pCadenaHexa)
        {
            pCadenaHexa = pCadenaHexa.Replace(" ", "");

            int Tamaño = pCadenaHexa.Length;
            // The array gets one byte per two digits, so "0A 1F" becomes "0A1F" and then {0x0A,
            // 0x1F}.
            byte[] lsCodigoHexa = new byte[Tamaño / 2];

            for (int i = 0; i < Tamaño; i = i + 2)
            {
                lsCodigoHexa[i / 2] = Convert.ToByte(pCadenaHexa.Substring(i, 2), 16);

            }

            return lsCodigoHexa;
        }

        /// <summary>
        /// Esta función convierte de un arreglo de bytes a una cadena decimal, y además la retorna conteniendo espacios entre los valores decimales
        /// </summary>
        public string ConvertirArrayByteACadenaDecimal (byte[] pArrayBytes)
        {
            string CadenaDecimal = "";
            int TamañoArray = 0;

            TamañoArray = pArrayBytes.Length;

            for (int i = 0; i< TamañoArray; i++)
            {
                if (CadenaDecimal.Length == 0)
                {
                    // The "00#" format pads to at least three digits, so 5 becomes "005" and 200
                    // stays "200". The first value is written without a leading space, and an
                    // empty array returns "".
                    CadenaDecimal = pArrayBytes[i].ToString("00#");
                }
                else
                {
                    CadenaDecimal = CadenaDecimal + " " + pArrayBytes[i].ToString("00#");
                }
            }

            return CadenaDecimal;
        }

        /// <summary>
        /// Esta funcion convierte de una cadena decimal sin espacios a un array de bytes
        /// </summary>
        public byte[] ConvertirCadenaDecimalAArrayByte (string pCadenaDecimal)
        {
            pCadenaDecimal = pCadenaDecimal.Replace(" ", "");

            int intMaxIteraciones = pCadenaDecimal.Length;
            byte[] arrBytesDecimal = new byte[intMaxIteraciones / 2];

            for (int i = 0; i < intMaxIteraciones; i = i + 2)
            {
                // Every two characters make one byte, so "1205" gives {12, 5}. A pair such as "-1"
                // parses but then overflows in Convert.ToByte.
                arrBytesDecimal[i / 2] = Convert.ToByte(Convert.ToInt32(pCadenaDecimal.Substring(i, 2)));
            }

            return arrBytesDecimal;
        }

        public string ConvertirCadenaDecimalACadenaHexa (string pCadenaDecimal)
        {
            string CadenaHexa = "";
            pCadenaDecimal = pCadenaDecimal.Replace(" ", "");
            int intMaxIteraciones = pCadenaDecimal.Length;

            for (int i = 0; i< intMaxIteraciones; i = i+3)
            {
                // Reads three-digit groups, the width ConvertirArrayByteACadenaDecimal writes. For
                // example, "005 200" gives 5 and 200 and returns "05 C8".
                int valor = int.Parse(pCadenaDecimal.Substring(i, 3));

                if (CadenaHexa.Length == 0)
                {
                    // X2 sets only a minimum width, so a group above 255 such as "300" gives
                    // "12C".
                    CadenaHexa = valor.ToString("X2");
                }
                else
                {
                    CadenaHexa = CadenaHexa + " " + valor.ToString("X2");
                }
                
            }

            return CadenaHexa;
        }

        public byte[] ConvertirCadenaAsciiAArrayBytes (string pCadenaAscii)
        {
            // A new array starts zeroed, so text shorter than 16 bytes is padded with zeros. For
            // example, "AB" gives 0x41, 0x42 and then fourteen zero bytes.
            byte[] ArrayConRelleno = new byte[16];
            string CadenaHexa = "";

            CadenaHexa = ConvertirCadenaAsciiACadenaHexa(pCadenaAscii, false);

            // More than 16 encoded bytes makes CopyTo throw, because they do not fit the buffer.
            ConvertirCadenaHexaAArrayByte(CadenaHexa).CopyTo(ArrayConRelleno, 0);

            return ArrayConRelleno;
        } 
    }
}
