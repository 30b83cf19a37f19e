using System;
using System.ServiceModel;
using System.Text;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// Provide java proxy the accessor for checking entry value
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCheckFunctionAccessor : IChxCheckFunctionAccessor, IDisposable
    {
        /// <summary>
        /// Private field for CIM type check accessor
        /// </summary>
        private Welbetor.IA.iPCS.ChronusENG.CSWrapper.IChxCheckFunctionAccessor accessor;

        /// <summary>
        /// The Unicode encoding
        /// </summary>
        private Encoding unicodeEncoding;

        /// <summary>
        /// The Shift-JIS encoding
        /// </summary>
        private Encoding shiftJisEncoding;

        /// <summary>
        /// Shift-JIS codepage
        /// </summary>
        private const int ShiftJisCodePage = 932;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChxCheckFunctionAccessor()
        {
            // With InstanceContextMode.Single the host keeps one service object for all calls, so
            // one wrapper accessor serves every check request until Dispose.
            this.accessor = new Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxCheckFunctionAccessor();

            this.unicodeEncoding = Encoding.Unicode;
            if (this.shiftJisEncoding == null)
            {
                // Code page 932 is Shift-JIS. If the platform cannot supply it, GetEncoding throws
                // and the service object cannot be constructed.
                this.shiftJisEncoding = Encoding.GetEncoding(ShiftJisCodePage);
            }
        }

        /// <summary>
        /// Check tag name
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckTagName(string param, String inputData)
        {
            // All Chx* checks forward the arguments unchanged and return the wrapper's result code
            // as is. Nothing is logged or translated here.
            return this.accessor.ChxCheckTagName(param, inputData);
        }

        /// <summary>
        /// Check htm file link
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckHelpNo(string param, String inputData)
        {
            return this.accessor.ChxCheckHelpNo(param, inputData);
        }

        /// <summary>
        /// Check temp unit
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckTempUnit(string param, String inputData)
        {
            return this.accessor.ChxCheckTempUnit(param, inputData);
        }

        /// <summary>
        /// Check press unit
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckPressUnit(string param, String inputData)
        {
            return this.accessor.ChxCheckPressUnit(param, inputData);
        }

        /// <summary>
        /// Check data item
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckDataItem(string param, String inputData)
        {
            return this.accessor.ChxCheckDataItem(param, inputData);
        }

        /// <summary>
        /// Check answer back
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckAnsewrBack(string param, String inputData)
        {
            return this.accessor.ChxCheckAnsewrBack(param, inputData);
        }

        /// <summary>
        /// Check digit
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckDigit(string param, String inputData)
        {
            return this.accessor.ChxCheckDigit(param, inputData);
        }
        
        /// <summary>
        /// Check ExtFloat For Minus
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckExtFloatForMinusINF(string param, String inputData)
        {
            return this.accessor.ChxCheckExtFloatForMinusINF(param, inputData);
        }

        /// <summary>
        /// Check ExtFloat For Plus
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckExtFloatForINF(string param, String inputData)
        {
            return this.accessor.ChxCheckExtFloatForINF(param, inputData);
        }

        /// <summary>
        /// Check block id
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckBlockID(string param, String inputData)
        {
            return this.accessor.ChxCheckBlockID(param, inputData);
        }

        /// <summary>
        /// Check label
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckLabel(string param, String inputData)
        {
            return this.accessor.ChxCheckLabel(param, inputData);
        }

        /// <summary>
        /// Check alias
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckAlias(string param, String inputData)
        {
            return this.accessor.ChxCheckAlias(param, inputData);
        }

        /// <summary>
        /// Check ChannelNumber
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckChannelNumber(string param, String inputData)
        {
            return this.accessor.ChxCheckChannelNumber(param, inputData);
        }

        /// <summary>
        /// Check PIO tag name
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckPIOTagName(string param, String inputData)
        {
            return this.accessor.ChxCheckPIOTagName(param, inputData);
        }

        /// <summary>
        /// Check Matrix
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckMatrix(string param, string inputData)
        {
            return this.accessor.ChxCheckMatrix(param, inputData);
        }

        /// <summary>
        /// Check StatusChange
        /// </summary>
        /// <param name="param">Tagname</param>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public uint ChxCheckStatusChange(string param, String inputData)
        {
            // The service name is StatusChange, but the wrapper member it forwards to is
            // ChxCheckStsChange.
            return this.accessor.ChxCheckStsChange(param, inputData);
        }

        /// <summary>
        /// Check Isn't Hankaku Character
        /// </summary>
        /// <param name="inputData">InputData</param>
        /// <returns>Result</returns>
        public bool ChxCheckIsHankaku(string inputData)
        {
            // Returns true only when at least one half-width katakana byte is found. Null or empty
            // input, or any exception during conversion or the native calls, yields false.
            bool isExistHankaku = false;
            try
            {
                if (!string.IsNullOrEmpty(inputData))
                {
                    // Converting from UTF-16 to Shift-JIS lets the byte-level runtime checks
                    // classify each character. Characters Shift-JIS cannot represent become the
                    // encoding's fallback character instead of throwing.
                    byte[] dataBytes = this.unicodeEncoding.GetBytes(inputData);
                    byte[] shiftJisFormat = Encoding.Convert(
                        this.unicodeEncoding,
                        this.shiftJisEncoding,
                        dataBytes);

                    int byteCount = shiftJisFormat.Length;
                    for (int i = 0; i < byteCount; i++)
                    {
                        byte byteData = shiftJisFormat[i];

                        // The C runtime classifies bytes by its current multibyte code page. The
                        // results match the Shift-JIS bytes only while that code page is 932.
                        if (NativeMethods._ismbblead(byteData) != 0)
                        {
                            // A lead byte starts a two-byte character, so its trail byte is
                            // skipped. Shift-JIS trail bytes overlap the half-width katakana range
                            // 0xA1-0xDF and would otherwise be reported as kana.
                            ++i;
                        }
                        else if (NativeMethods._ismbbkana(byteData) != 0)
                        {
                            // One kana byte is enough to decide, so the scan stops here.
                            isExistHankaku = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Do Nothing
            }

            return isExistHankaku;
        }

        /// <summary>
        /// Dispose the accessor in case of the service closed
        /// </summary>
        /// <param name="disposing">True if dispose the accessor else false</param>
        protected virtual void Dispose(bool disposing)
        {
            // The wrapper accessor is released once. Nulling it makes a second Dispose a no-op,
            // but any check called after Dispose throws NullReferenceException.
            if (disposing && this.accessor != null)
            {
                ((IDisposable)this.accessor).Dispose();
                this.accessor = null;
            }
        }

        /// <summary>
        /// Dispose the accessor in case of the service closed
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
