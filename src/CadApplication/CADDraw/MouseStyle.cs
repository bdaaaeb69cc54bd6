using System;

namespace CadApplication.CADDraw
{
    /// <summary>
    /// 鼠标移动样式
    /// </summary>
    [Serializable]
    public enum MouseStyle
    {
        /// <summary>
        /// Which mouse action is in progress, drawing or editing.
        /// </summary>
        Normal,       //正常
        Draw,   //制图状态
        Edite,   //编辑状态
        None
    }
}
