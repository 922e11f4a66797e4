/*
 * The constructor does all the work. It renders the main camera into a temporary RenderTexture of
 * the given size and reads the pixels into a Texture2D. It then writes a quality-50 JPG named
 * fileName into SaveFile/Images.
 */
using UnityEngine;
using System.IO;
using GlobalValues;

public class MyScreenShot 
{
	public MyScreenShot (int width, int height, string fileName)
	{
        TextureFormat setFormatType = nonTransp;
        if (IsTransparent) setFormatType = transp;
        //Creat a new Rendertexture for catching
        RenderTexture newRT = new RenderTexture(width, height, 24);
        // The camera's target is reset to null after the render, so normal screen output resumes.
        Camera.main.targetTexture = newRT;
        Texture2D shot = new Texture2D(width, height, setFormatType, false);
        Camera.main.Render();
        RenderTexture.active = newRT;
        // ReadPixels reads from the active RenderTexture, so RenderTexture.active must be set
        // before this call.
        shot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        Camera.main.targetTexture = null;
        RenderTexture.active = null;

        // 4. clear memory for no unuse
        GameObject.Destroy(newRT);

        // 5. encode all to JPG
        byte[] bytes1 = shot.EncodeToJPG(50);
        string local_path = DataManager.GetFilePath("SaveFile/Images/" + fileName + ".jpg");
        // The folder is created when missing. File.WriteAllBytes then overwrites any existing file
        // with the same name.
        if (Directory.Exists(DataManager.GetFilePath("SaveFile/Images/")) == false)
        {
            Directory.CreateDirectory(DataManager.GetFilePath("SaveFile/Images/"));
        }

        File.WriteAllBytes(local_path, bytes1);
    }
    //是否透明
    public bool IsTransparent = false;

    TextureFormat transp = TextureFormat.ARGB32;
    TextureFormat nonTransp = TextureFormat.RGB24;
}
