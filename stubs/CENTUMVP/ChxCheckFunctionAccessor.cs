// Stand-in for CENTUM VP: checks entry values against plain rules (0 valid, 1 invalid), using param where a rule has one; reads and writes nothing.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Entry value checks.
    /// </summary>
    public class ChxCheckFunctionAccessor : IChxCheckFunctionAccessor, IDisposable
    {
        /// <summary>1 to 16 letters, digits, '-' or '_'.</summary>
        public uint ChxCheckTagName(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^[A-Za-z0-9_-]{1,16}\z"));

        /// <summary>A help number of 1 to 4 digits.</summary>
        public uint ChxCheckHelpNo(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^[0-9]{1,4}\z"));

        /// <summary>One of degC, degF, K.</summary>
        public uint ChxCheckTempUnit(string param, string inputData) => Code(new[] { "degC", "degF", "K" }.Contains(inputData));

        /// <summary>One of Pa, kPa, MPa, bar.</summary>
        public uint ChxCheckPressUnit(string param, string inputData) => Code(new[] { "Pa", "kPa", "MPa", "bar" }.Contains(inputData));

        /// <summary>An upper-case letter, then up to 7 upper-case letters or digits.</summary>
        public uint ChxCheckDataItem(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^[A-Z][A-Z0-9]{0,7}\z"));

        /// <summary>A whole number from 0 to param.</summary>
        public uint ChxCheckAnsewrBack(string param, string inputData) => Code(uint.TryParse(inputData, out uint n) && n <= uint.Parse(param));

        /// <summary>One or more digits.</summary>
        public uint ChxCheckDigit(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^[0-9]+\z"));

        /// <summary>A number not below param.</summary>
        public uint ChxCheckExtFloatForMinusINF(string param, string inputData) => Code(Number(inputData, out double d) && d >= double.Parse(param, CultureInfo.InvariantCulture));

        /// <summary>A number not above param.</summary>
        public uint ChxCheckExtFloatForINF(string param, string inputData) => Code(Number(inputData, out double d) && d <= double.Parse(param, CultureInfo.InvariantCulture));

        /// <summary>1 to 8 upper-case letters or digits.</summary>
        public uint ChxCheckBlockID(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^[A-Z0-9]{1,8}\z"));

        /// <summary>1 to param characters.</summary>
        public uint ChxCheckLabel(string param, string inputData) => Code(inputData.Length >= 1 && inputData.Length <= int.Parse(param));

        /// <summary>1 to 16 characters, none of them white space.</summary>
        public uint ChxCheckAlias(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^\S{1,16}\z"));

        /// <summary>A whole number from 1 to param.</summary>
        public uint ChxCheckChannelNumber(string param, string inputData) => Code(uint.TryParse(inputData, out uint n) && n >= 1 && n <= uint.Parse(param));

        /// <summary>%Z followed by 6 digits.</summary>
        public uint ChxCheckPIOTagName(string param, string inputData) => Code(Regex.IsMatch(inputData, @"^%Z[0-9]{6}\z"));

        /// <summary>One of the comma-separated names in param.</summary>
        public uint ChxCheckMatrix(string param, string inputData) => Code(param.Split(',').Contains(inputData));

        /// <summary>0 or 1.</summary>
        public uint ChxCheckStsChange(string param, string inputData) => Code(inputData == "0" || inputData == "1");

        /// <summary>
        /// Releases nothing: the stand-in holds no resources.
        /// </summary>
        public void Dispose()
        {
        }

        private static uint Code(bool valid) => valid ? 0u : 1u;

        private static bool Number(string text, out double value) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
