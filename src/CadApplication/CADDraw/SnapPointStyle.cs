using System;

namespace CadApplication.CADDraw
{
    /// <summary>
    /// 对象捕捉类型
    /// </summary>
    [Serializable]
    public enum SnapPointStyle
    {
        /// <summary>
        /// None means no snap point was caught; the other values name the geometric point kind that
        /// snapping found.
        /// </summary>
        None,          //没有捕捉到点
        Vertex,       //端点
        MidPoint,      //中点
        Centre,        //圆心
        Intersection,  //交点
        Extension,     //延伸点
        Nearest,       //最近点
        Quadrant,      //象限点
        Tangency,      //切线点
        Node,          //节点
        Perpendicular, //垂足点
        PolarTracking
    }
}
