/*
 * Captures a 640 by 1056 region of the screen and writes it as screencapture.png under
 * persistentDataPath. It then shows the image on the given UITexture and calls the callback stored
 * by GetCapture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class ScreenshotsController : SingletonMonoBehaviour<ScreenshotsController>
{
    private EventDelegate.Callback mCallback;
    private Texture2D mCapture;
    public string path;


    //保存截屏
    public void GetCapture(UITexture tex, EventDelegate.Callback callback)
    {
        mCallback = callback;
        StartCoroutine(Screenshots(tex));
    }

    IEnumerator Screenshots(UITexture texture)
    {
        // Waits for the end of the frame so that ReadPixels reads the finished image.
        yield return new WaitForEndOfFrame();
        int width = 640;    //保存图片的宽度
        int Height = 1056;  //保存图片的高度
        Texture2D capture = new Texture2D(width, Height, TextureFormat.RGB24, false);
        // The region starts 80 pixels above the screen's bottom-left corner.
        capture.ReadPixels(new Rect(0, 80, width, Height), 0, 0);
        capture.Apply();
        byte[] bytes = capture.EncodeToPNG();



        capture.Compress(false);
        File.WriteAllBytes(Application.persistentDataPath + "/screencapture.png", bytes);

        path = Application.persistentDataPath + "/screencapture.png";
        texture.mainTexture = capture;
        // Destroys the previous capture so only the latest texture is kept.
        Destroy(mCapture);
        mCapture = capture;

        mCallback();
    }
}
