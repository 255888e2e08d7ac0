using System;
using System.Collections.Generic;
using System.Linq;
using CapaLogica_Lockers;
using Xunit;

namespace Lockers.Tests
{
    public class ComandosLockerTests
    {
        /// <summary>
        /// Reads a frame as the board does: 10 02, the body with each data 10 doubled, 10 03;
        /// the body's last byte is the XOR of the bytes before it. Returns the body without it.
        /// </summary>
        static byte[] Unframe(byte[] frame)
        {
            Assert.Equal(new byte[] { 0x10, 0x02 }, frame.Take(2));
            Assert.Equal(new byte[] { 0x10, 0x03 }, frame.Skip(frame.Length - 2));
            List<byte> body = new List<byte>();
            for (int i = 2; i < frame.Length - 2; i++)
            {
                if (frame[i] == 0x10)
                {
                    Assert.Equal(0x10, frame[++i]);
                }
                body.Add(frame[i]);
            }
            byte check = body.Take(body.Count - 1).Aggregate((byte)0, (x, b) => (byte)(x ^ b));
            Assert.Equal(check, body.Last());
            return body.Take(body.Count - 1).ToArray();
        }

        static byte[] Property(string name)
        {
            return (byte[])typeof(Logica_Comandos_Locker).GetProperty(name).GetValue(new Logica_Comandos_Locker());
        }

        [Fact]
        public void OpenFrames_CarryModuleOneAndTheBox_WithCheckByteAndDoubledTens()
        {
            for (int box = 1; box <= 24; box++)
            {
                byte[] frame = Property("Mod01_Box" + box.ToString("00") + "_Apertura");
                Assert.Equal(new byte[] { 0x57, 0x4F, 0x02, 0x00, 0x01, (byte)box }, Unframe(frame));
            }
            // Box 11's check byte and box 16's number are 10, so they go doubled.
            Assert.Equal(12, Property("Mod01_Box11_Apertura").Length);
            Assert.Equal(12, Property("Mod01_Box16_Apertura").Length);
        }

        [Fact]
        public void StatusFrames_CarryTheModule_WithCheckByteAndDoubledTens()
        {
            for (int module = 1; module <= 16; module++)
            {
                byte[] frame = Property("Mod" + module.ToString("00") + "_estado_Apertura");
                Assert.Equal(new byte[] { 0x51, 0x53, 0x02, 0x00, (byte)module, 0x18 }, Unframe(frame));
            }
            // Module 8's check byte and module 16's number are 10, so they go doubled.
            Assert.Equal(12, Property("Mod08_estado_Apertura").Length);
            Assert.Equal(12, Property("Mod16_estado_Apertura").Length);
        }
    }

    public class HexadecimalTests
    {
        readonly Logica_Hexadecimal hexa = new Logica_Hexadecimal();

        [Fact]
        public void ReplyBytes_BecomeDecimalThenHexText_AndADoorByteItsBits()
        {
            string decimalText = hexa.ConvertirArrayByteACadenaDecimal(new byte[] { 0x10, 0x02, 5, 255, 0x84 });
            Assert.Equal("016 002 005 255 132", decimalText);
            Assert.Equal("10 02 05 FF 84", hexa.ConvertirCadenaDecimalACadenaHexa(decimalText));
            // Bit i (from the right) stands for door i+1: 84 is doors 3 and 8.
            Assert.Equal("10000100", hexa.ConvertirCadenaHexa_A_BinarioCadena("84"));
            Assert.Equal("00000000", hexa.ConvertirCadenaHexa_A_BinarioCadena("00"));
        }

        [Fact]
        public void HexText_BecomesBytes_AndAnOddDigitCountFails()
        {
            Assert.Equal(new byte[] { 0x10, 0x02, 0xFF }, hexa.ConvertirCadenaHexaAArrayByte("10 02 FF"));
            Assert.Equal(new byte[] { 0x10, 0x02, 0xFF }, hexa.ConvertirCadenaHexaAArrayByte_2("1002FF"));
            Assert.ThrowsAny<ArgumentException>(() => hexa.ConvertirCadenaHexaAArrayByte("10 0"));
            Assert.ThrowsAny<ArgumentException>(() => hexa.ConvertirCadenaHexaAArrayByte_2("100"));
        }

        [Fact]
        public void ValuesOverOneByte_DoNotFitTheTwoDigitAndEightBitForms()
        {
            // A decimal group over 255 gives three hex digits, a hex value over FF nine bits.
            Assert.Equal("100", hexa.ConvertirCadenaDecimalACadenaHexa("256"));
            Assert.Equal("111111111", hexa.ConvertirCadenaHexa_A_BinarioCadena("1FF"));
            // Decimal text is read in groups of three digits; a shorter group fails.
            Assert.ThrowsAny<ArgumentException>(() => hexa.ConvertirCadenaDecimalACadenaHexa("016 02"));
        }
    }
}
