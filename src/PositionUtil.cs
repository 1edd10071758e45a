/*
 * Converts among raw screen pixels, a fixed 1920x1080 reference layout, centre-origin coordinates
 * and a server frame, and between radians and degrees. Two static flags, set through SetTransformX
 * and SetTransformY, mirror positions and angles horizontally or vertically. PositionTransform and
 * both Hudu transforms read these flags, so set them before converting. The reference size
 * 1920x1080 and its centre (960, 540) are hard-coded.
 */
using UnityEngine;
using System;

public class PositionUtil
{
    static bool TransformX = false;//屏幕左右反转
    static bool TransformY = false;//屏幕上下反转

    public static int lastWidth;

    public static int lastHeight;
    /// <summary>
    /// 本地角度转换为服务器用角度
    /// </summary>
    /// <param name="rotation"></param>
    /// <returns></returns>
    public static float RotationLocal2Server(float rotation)
    {

        // Adds a quarter turn, so 0 becomes about 1.5708. RotationServer2Local subtracts the same
        // amount, so the two undo each other.
        return rotation + (Mathf.PI / 2.0f);
    }
    public static float RotationServer2Local(float rotation)
    {
        return rotation - (Mathf.PI / 2.0f);
    }
    public static Vector3 RealPos2Default(Vector3 realVec)
    {
        // Scales real pixels to the reference size and sets z to 0; for example, x 640 on a
        // 1280-wide screen becomes 960.
        return new Vector3(realVec.x * 1920 / Screen.width, realVec.y * 1080 / Screen.height);
    }
    public static float Hudu2Jiaodu(float hudu)
    {
        return hudu * 180 / Mathf.PI;
    }
    public static float Jiaodu2Hudu(float jiaodu)
    {
        return jiaodu * Mathf.PI / 180;
    }
    /// <summary>
    /// 输入位置(屏幕左下角 0都 右上角 为1920*1080）  转换成NGUI坐标系
    /// </summary>
    /// <param name="inputPos"></param>
    /// <returns></returns>
    public static Vector3 InputPos2NGUI(Vector3 inputPos)
    {

        // Moves the origin from the bottom-left corner to the centre, so (1920, 1080) becomes
        // (960, 540) and (0, 0) becomes (-960, -540). z is always 0.
        return new Vector3()
        {
            x = inputPos.x - 960,
            y = inputPos.y - 540,
            z = 0
        };
    }
    /// <summary>
    /// 获得start点与end点直线与屏幕边线交点（屏幕大小1920*1080）
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <returns></returns>
    public static Vector3 GetScreenEagePoint(Vector3 startPos, Vector3 endPos)
    {
        Vector3 result;
        result = new Vector3();
        // The line from startPos through endPos meets the top edge (y 1080) when it points up and
        // the bottom edge (y 0) when it points down; from (1, 1) towards (3, 5) that is (540.5,
        // 1080). If both points share y, the float division gives infinity or NaN instead of
        // throwing.
        float xDis = endPos.x - startPos.x;
        float yDis = endPos.y - startPos.y;

        result.y = yDis < 0 ? 0 : 1080;
        result.x = startPos.x + (xDis / yDis) * (result.y - startPos.y);

        return result;
    }
    /// <summary>
    /// 判断矩形范围
    /// </summary>
    /// <param name="v"></param>
    /// <param name="rect"></param>
    /// <returns></returns>
    public static bool InRange(Vector3 v, Rect rect)
    {
        // All four comparisons are strict, so a point on an edge is outside; with rect (0, 0, 10,
        // 10), x 0 or x 10 fails.
        if (v.x > rect.x && v.x < rect.x + rect.width && v.y > rect.y && v.y < (rect.y + rect.height))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判度矩形是否有交集(以中心点为基础)
    /// </summary>
    /// <param name="?"></param>
    /// <returns></returns>
    public static bool RectCut(Rect rect, Rect rect1)
    {
        // rect.x and rect.y are treated as centres, not corners. Two boxes overlap when each
        // axis's centre distance is below half their summed sizes; widths 4 and 6 overlap only if
        // the x centres are less than 5 apart. Boxes that merely touch do not count.
        return Math.Abs(rect.x - rect1.x) < (rect.width / 2 + rect1.width / 2) && Math.Abs(rect.y - rect1.y) < (rect.height / 2 + rect1.height / 2);
    }

    /// <summary>
    /// 获取反向向量
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 GetReverseVector3(Vector3 pos)
    {
        // Negates x and y and always sets z to 0.
        return new Vector3(-pos.x, -pos.y, 0);
    }
    /// <summary>
    /// 获取镜向的点
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <returns></returns>
    public static Vector3 GetEndPos(Vector3 startPos, Vector3 endPos)
    {
        int screenWidth = 1920, screenHeight = 1080;
        Vector3 result = new Vector3();
        float tan = (endPos.x - startPos.x) / (endPos.y - startPos.y);

        float offsetX = tan * (screenHeight - endPos.y);
        return result;

    }


    public static bool GetTransformX()
    {
        return TransformX;
    }
    public static bool GetTransformY()
    {
        return TransformY;
    }
    public static void SetTransformX(bool isTrans = true)
    {
        TransformX = isTrans;
    }
    public static void SetTransformY(bool isTrans = true)
    {

        TransformY = isTrans;
    }

    /// <summary>
    /// 位置转换（为了客户端和服务器位置一致)
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector3 PositionTransform(Vector3 v)
    {
        Vector3 tar;
        tar = new Vector3();
        tar.x = v.x;
        tar.y = v.y;
        tar.z = v.z;
        if (TransformX)
        {
            // Mirrors across the reference width, so x 100 becomes 1820; z is copied unchanged.
            tar.x = 1920 - v.x;
        }
        if (TransformY)
        {
            tar.y = 1080 - v.y;
        }

        return tar;
    }
    /// <summary>
    /// 角度转换（为了客户端和服务器角度一致）
    /// </summary>
    /// <returns></returns>
    public static float HuduTransform2Server(float hudu)
    {
        // With only Y flipped the angle becomes 2π minus it, with only X flipped π minus it, and
        // with both flipped π is added; with only X set, 0 becomes π.
        if (TransformY && !TransformX)
        {
            hudu = Mathf.PI * 2 - hudu;
        }
        else if (TransformY && TransformX)
        {
            hudu = Mathf.PI + hudu;
        }
        else if (!TransformY && TransformX)
        {
            hudu = Mathf.PI - hudu;
        }
        return hudu;
    }

    //服务器角度转为本地角度
    public static float HuduTransform2Local(float hudu)
    {
        if (TransformY && !TransformX)
        {
            hudu = Mathf.PI * 2 - hudu;
        }
        else if (TransformY && TransformX)
        {
            // With both flags set this subtracts π, reversing the added π in HuduTransform2Server.
            // The single-flag cases are their own inverses: π/4 with only Y set becomes 7π/4 in
            // both directions.
            hudu = hudu - Mathf.PI;
        }
        else if (TransformX)
        {
            hudu = Mathf.PI - hudu;
        }
        return hudu;
    }
    public static void ClearResolutionInfo()
    {
        lastWidth = 0;
        lastHeight = 0;
    }
    public static void SetResolution()
    {
 
    }
    /// <summary>
    /// 窗口中心点为相对原点
    /// </summary>
    /// <param name="origin"></param>
    /// <returns></returns>
    public static Vector3 DecHalfScreen(Vector3 origin)
    {
        // Same shift as InputPos2NGUI, but z from origin is kept. AddHalfScreen reverses it
        // exactly.
        return origin - new Vector3(960, 540);
    }
    /// <summary>
    /// 以窗口中心为原点的坐标转到窗口的左下角为原点的坐标中去。
    /// </summary>
    /// <param name="origin"></param>
    /// <returns></returns>
    public static Vector3 AddHalfScreen(Vector3 origin)
    {
        return origin + new Vector3(960, 540);
    }
}
