/*
 * Lets the player reveal or paint a UITexture by dragging. Init swaps the widget's texture for a
 * fully transparent copy and keeps the original pixels in MyTex_2. While isOperation is on, Update
 * follows the pointer, or the tip of the prop being dragged, and smooths each move through a
 * quadratic curve with Beizier. It maps the curve points to pixel coordinates with WorldPos2Pix
 * and stamps a circle at each one with ChangePixelColorByCircle. When Col is white a stamp copies
 * the original pixels back; otherwise it fills with Col. Init must run before any drawing,
 * resetting or testing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 显示一个没有颜色的texture，并更改texture上某一范围内的像素的颜色
/// 将此脚本拖拽至含有UITexture组件的gameobject上
/// </summary>
public class ChangeTexturePixel : MonoBehaviour
{
    /// <summary>
    /// 画图时的半径值
    /// </summary>
    public int Radius
    {
        get
        {
            // Solid colours use a brush twice as wide as the reveal brush, e.g. 60 instead of the
            // default 30.
            if (Col == new Color(1, 1, 1, 1))
            {
                return _Radius;
            }
            else
                return _Radius * 2;
        }
        set
        {
            _Radius = value;
        }
    }
    private int _Radius = 30;
    private UITexture mUITex;
    /// <summary>
    /// Unchanged copy of the source pixels; reveal stamps read from it.
    /// </summary>
    private Texture2D MyTex_2;
    /// <summary>
    /// The texture that is actually shown; it starts transparent and receives every stamp.
    /// </summary>
    private Texture2D MyTex;
    public Game.MaskTextureType Type;
    [HideInInspector]
    public Color Col;
    //上一帧的位置
    Vector2 lastPos;
    //上上一帧位置
    Vector2 penultPos;
    /// <summary>
    /// True once a held pointer has stored a first lastPos, so the next frame has a segment to
    /// draw.
    /// </summary>
    bool isPenultPos;
    /// <summary>
    /// After Init every entry is transparent; RecoverColor writes the array back to clear all
    /// strokes.
    /// </summary>
    public Color[] list;
    //是否开启屏蔽效果
    bool isOperation;
    public delegate void DarwEvent(Vector2 v);
    public event DarwEvent OnStartDarw;
    public event DarwEvent OnDrawing;
    public event DarwEvent OnDarwEnd;

    void Awake()
    {

    }
    /// <summary>
    /// 按下clo时调用
    /// </summary>
    /// <param name="clo"></param>
    public void SetColor(Color clo)
    {
        Col = clo;
    }

    /// <summary>
    /// 是否开启屏蔽
    /// </summary>
    public void IsOperation(bool isTrue)
    {
        isOperation = isTrue;
      
    }

    public void Init()
    {
        mUITex = GetComponent<UITexture>();
        // GetPixels needs the source texture to be readable in its import settings.
        Texture2D tex = mUITex.mainTexture as Texture2D;
        MyTex = new Texture2D(tex.width, tex.height, tex.format, false);
        // Takes the pixel count from the source, then overwrites every entry with transparent
        // black.
        list = tex.GetPixels();
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = new Color(0, 0, 0, 0);
        }
        MyTex.SetPixels(list);
        MyTex.Apply();
        MyTex_2 = new Texture2D(tex.width, tex.height, tex.format, false);
        MyTex_2.SetPixels(tex.GetPixels());
        MyTex_2.Apply();
        mUITex.mainTexture = MyTex;
       
    }
    /// <summary>
    /// 重置颜色   优化
    /// </summary>
    public void RecoverColor()
    {
        MyTex.SetPixels(list);
        MyTex.Apply();
    }
    /// <summary>
    /// 测试 工具-抹脸部的时候 是否可用  优化
    /// </summary>
    /// <returns></returns>
    public bool IsTextureInvalid()
    {
        // Returns true as soon as any pixel differs from transparent black, that is, once anything
        // has been painted or revealed; an untouched texture returns false after all pixels are
        // scanned.
        Color[] pixels = MyTex.GetPixels();
        foreach (Color c in pixels)
        {
            if (c != new Color(0,0,0,0))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取鼠标或者点击工具的坐标
    /// </summary>
    /// <returns></returns>
    private Vector3 GetPos()
    {
        // While a prop is being dragged the brush follows the prop's first child, so strokes come
        // from the tool's tip rather than the finger.
        if (GamePropsDrag.CurrentDragGo != null && GamePropsDrag.CurrentDragGo.transform.childCount != 0)
        {
            return Camera.main.WorldToScreenPoint(GamePropsDrag.CurrentDragGo.transform.GetChild(0).position);
        }
        else
            return Input.mousePosition;
    }

    void Update()
    {
        if (!isOperation)
        {
            return;
        }
        //鼠标(或手指)按下
        if (Input.GetMouseButtonDown(0))
        {
            if (OnStartDarw != null)
            {
                // Event positions are converted to world space through the NGUI camera, while
                // lastPos and penultPos stay in screen pixels.
                OnStartDarw((Vector2)UICamera.currentCamera.ScreenToWorldPoint(GetPos()));
            }
            penultPos = GetPos();
        }
        //持续按下
        else if (Input.GetMouseButton(0))
        {
            //上上帧存在，且两帧差值距离大于0.5
            if (isPenultPos && Vector2.Distance(lastPos, GetPos()) > 0.5f)
            {
                Vector2 currentPos = GetPos();
                //分段长度
                int count = (int)(Vector2.Distance(currentPos, lastPos) / Radius);
                count = count < 1 ? 1 : count;
                //生成数组
                Vector2[] data = Beizier(penultPos, lastPos, currentPos, count);
                //改变texture颜色
                for (int i = 0; i < data.Length; i++)
                {
                    Vector3 newVector3=UICamera.currentCamera.ScreenToWorldPoint(data[i]);
                    int[] pos = WorldPos2Pix(newVector3);
                    ChangePixelColorByCircle(pos[0], pos[1], Radius, Col);
                }
                if (OnDrawing != null)
                {
                    OnDrawing((Vector2)UICamera.currentCamera.ScreenToWorldPoint(GetPos()));
                }
                //为下一帧储存
                lastPos = currentPos;
                //上上帧= 上一帧的上一点
                penultPos = data[data.Length - 2];
            }
            //无上上帧
            else
            {
                isPenultPos = true;
                lastPos = GetPos();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (OnDarwEnd != null)
            {
                OnDarwEnd((Vector2)UICamera.currentCamera.ScreenToWorldPoint(GetPos()));
            }
            // Clears the stored segment so the next press starts a new stroke instead of joining
            // the old one.
            isPenultPos = false;
        }


    }
    /// <summary>
    /// 改变范围内中的颜色（范围为圆心）
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="radius"></param>
    /// <param name="col"></param>
    void ChangePixelColorByCircle(int x, int y, int radius, Color col)
    {
        // Walks the square around (x, y) using the Radius property and keeps only points within
        // Radius of the centre; points outside the texture are skipped, so stamps at the edge are
        // clipped.
        for (int i = -Radius; i < Radius; i++)
        {
            int newy = y + i;
            if (newy < 0 || newy >= MyTex.height)
            {
                continue;
            }
            for (int j = -Radius; j < Radius; j++)
            {
                int newx = x + j;
                if (newx < 0 || newx >= MyTex.width)
                {
                    continue;
                }
                //求模，判断此点是否在该圆当中
                if (new Vector2(newx - x, newy - y).magnitude > Radius)
                {
                    continue;
                }
                Color currentCol = MyTex_2.GetPixel(newx, newy);
                // A white Col means reveal, so the original pixel is copied back; any other colour
                // is written as it is.
                MyTex.SetPixel(newx, newy, Col == new Color(1, 1, 1, 1) ? currentCol : Col);
            }
        }
        // One Apply per stamp uploads all the changed pixels at once.
        MyTex.Apply();
    }
    /// <summary>
    /// 世界坐标转化为像素坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns>0,像素坐标x。1，像素坐标y</returns>
    int[] WorldPos2Pix(Vector3 worldPos)
    {
        Vector3 localPosition = transform.InverseTransformPoint(worldPos);
        //转换坐标
        Vector2 widthAndHeight = new Vector2(localPosition.x + mUITex.width / 2, localPosition.y + mUITex.height / 2);
        //屏幕长宽比texture长宽
        float scl_x = (float)mUITex.width / MyTex.width;
        float scl_y = (float)mUITex.height / MyTex.height;

        int[] result = new int[2];
        // Example: a widget 600 wide over a 300 pixel texture gives scl_x 2, so local x 100
        // becomes 400 and then pixel 200.
        result[0] = (int)(widthAndHeight.x / scl_x);
        result[1] = (int)(widthAndHeight.y / scl_y);
        return result;
    }
    /// <summary>
    /// 生成圆滑坐标
    /// mid为起始点坐标
    /// start为一次差值坐标
    /// end为二次差值坐标
    /// </summary>
    /// <param name="start"></param>
    /// <param name="mid"></param>
    /// <param name="end"></param>
    /// <param name="segments">分段长度</param>
    /// <returns>范围数组</returns>
    public Vector2[] Beizier(Vector2 start, Vector2 mid, Vector2 end, int segments)
    {
        float t = 1f / segments;
        // Holds segments - 1 inner points, so segments must be at least 1; Update makes sure of
        // that.
        Vector2[] innerPoints = new Vector2[segments - 1];
        for (int i = 0; i < innerPoints.Length; i++)
        {
            float t1 = t * (i + 1);
            // Quadratic Bezier that starts at mid when t1 is 0, ends at end when t1 is 1 and bends
            // towards start as its control point.
            innerPoints[i] = (1 - t1) * (1 - t1) * mid + 2 * t1 * (1 - t1) * start + t1 * t1 * end;
        }
        List<Vector2> list = new List<Vector2>();
        list.Add(mid);
        list.AddRange(innerPoints);
        list.Add(end);
        // Returns segments + 1 points, always starting with mid and ending with end.
        return list.ToArray();
    }
}
