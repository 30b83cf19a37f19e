// Stand-in for CENTUM VP: the entry value checks of the CSWrapper; reads and writes nothing.
namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Entry value checks: each answers 0 for a valid entry, non-zero otherwise.
    /// </summary>
    public interface IChxCheckFunctionAccessor
    {
        uint ChxCheckTagName(string param, string inputData);

        uint ChxCheckHelpNo(string param, string inputData);

        uint ChxCheckTempUnit(string param, string inputData);

        uint ChxCheckPressUnit(string param, string inputData);

        uint ChxCheckDataItem(string param, string inputData);

        uint ChxCheckAnsewrBack(string param, string inputData);

        uint ChxCheckDigit(string param, string inputData);

        uint ChxCheckExtFloatForMinusINF(string param, string inputData);

        uint ChxCheckExtFloatForINF(string param, string inputData);

        uint ChxCheckBlockID(string param, string inputData);

        uint ChxCheckLabel(string param, string inputData);

        uint ChxCheckAlias(string param, string inputData);

        uint ChxCheckChannelNumber(string param, string inputData);

        uint ChxCheckPIOTagName(string param, string inputData);

        uint ChxCheckMatrix(string param, string inputData);

        uint ChxCheckStsChange(string param, string inputData);
    }
}
