using UnityEngine;
using System.Collections;
using System.IO;

public class FileDownLoader {

	public bool isSuccess = false;
	public string filename = string.Empty;
	private WWW www;  

	public float progress
	{
		get{ return (www != null) ? www.progress : 0; }
	}
  
    public IEnumerator downLoadMapPackage(string name)  
    {
    	filename = name;
    	www = new WWW (Constrant.SERVERIP +"packages/android/"+name);
		Debug.Log(www.url);
        yield return www;  
  
        if (www == null)  
            yield break;  
  
        if (www.isDone && www.error == null)  
        {  
            string targetPath = Utility.getDataFilePath(name);	  
            File.WriteAllBytes(targetPath,www.bytes);
			isSuccess = true;
        }  
        else  
        {  
           isSuccess = false;
        }  
  
		// Releasing here makes progress read 0 after completion, success or failure alike.
		www.Dispose();
		www = null;
    }  
    
    public float getProgress()
    {
    	if(www != null){
    		return www.progress;
    	}
    	return 0;
    }
  
    /// <summary>
    /// Lets a caller drop an in-flight request, and repeated calls do nothing once www is null.
    /// </summary>
    public void close()  
    {
		if(www != null){
			www.Dispose();
			www = null;
		}
        
    }  
}
