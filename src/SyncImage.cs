/*
 * Loads pictures from URLs into UI Images, each on its own coroutine. A failed download is logged
 * and leaves the image as it was.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SyncImage : SingletonMonoBehaviour<SyncImage>
{
    public void SetAsyncImage(string url, Image image)
    {
        StartCoroutine(LoadImage(url, image));
    }

    IEnumerator LoadImage(string url, Image image)
    {
        WWW w = new WWW(url);
        yield return w;
        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        else
        {
            Texture2D tex = w.texture;
            image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        w.Dispose();
    }
}
