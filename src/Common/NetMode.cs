/*
 * Two data sources; App.ObjMode and GlobalHandler.ObjMode hold the current choice.
 */
namespace DordaTia.CodeAssistant.Common
{
    /// <summary>
    /// 数据来源：在线（服务端）或离线
    /// </summary>
    public enum NetMode
    {
        OnLine,
        OffLine
    }
}
