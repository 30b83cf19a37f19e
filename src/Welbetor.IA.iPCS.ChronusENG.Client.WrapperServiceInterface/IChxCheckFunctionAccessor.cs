/*
 * Service contract for checking entered values. Each Chx operation takes a parameter string and
 * the entered text and returns a uint code, while ChxCheckIsHankaku takes only the text and
 * returns a bool. Each method name is part of the contract's action names, so renaming one breaks
 * clients built against it.
 */
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// Service contract for checking entry values: each check answers 0 for a valid entry, non-zero otherwise.
    /// </summary>
    [ServiceContract]
    public interface IChxCheckFunctionAccessor
    {
        /// <summary>
        /// The contract fixes no format for param, and each operation receives it as an opaque
        /// string.
        /// </summary>
        [OperationContract]
        uint ChxCheckTagName(string param, string inputData);

        [OperationContract]
        uint ChxCheckHelpNo(string param, string inputData);

        [OperationContract]
        uint ChxCheckTempUnit(string param, string inputData);

        [OperationContract]
        uint ChxCheckPressUnit(string param, string inputData);

        [OperationContract]
        uint ChxCheckDataItem(string param, string inputData);

        [OperationContract]
        uint ChxCheckAnsewrBack(string param, string inputData);

        [OperationContract]
        uint ChxCheckDigit(string param, string inputData);

        /// <summary>
        /// The MinusINF and INF checks are separate operations, so a caller picks the one for the
        /// bound it is checking.
        /// </summary>
        [OperationContract]
        uint ChxCheckExtFloatForMinusINF(string param, string inputData);

        [OperationContract]
        uint ChxCheckExtFloatForINF(string param, string inputData);

        [OperationContract]
        uint ChxCheckBlockID(string param, string inputData);

        [OperationContract]
        uint ChxCheckLabel(string param, string inputData);

        [OperationContract]
        uint ChxCheckAlias(string param, string inputData);

        [OperationContract]
        uint ChxCheckChannelNumber(string param, string inputData);

        [OperationContract]
        uint ChxCheckPIOTagName(string param, string inputData);

        [OperationContract]
        uint ChxCheckMatrix(string param, string inputData);

        [OperationContract]
        uint ChxCheckStatusChange(string param, string inputData);

        /// <summary>
        /// Tells whether the text holds a half-width katakana character.
        /// </summary>
        [OperationContract]
        bool ChxCheckIsHankaku(string inputData);
    }
}
