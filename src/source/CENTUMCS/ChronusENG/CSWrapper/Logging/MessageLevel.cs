namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging
{
    // 従来のログ出力メソッドのLevelに対応するEnum LoggingManager.MessageLevelメソッドから変換されて出力されるログでは利用されない
    public enum MessageLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }
}
