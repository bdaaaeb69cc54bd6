/*
 * Enumerates display modes: normal, preview, hit, select, edit and none.
 */
using System;

namespace CadApplication.CADDraw
{
    /// <summary>
    /// 显示模式
    /// </summary>
    [Serializable]
    public enum DisplayMode
    {
        Normal,
        Preview,
        Hit,
        Select,
        Edit,
        None
    }
}
