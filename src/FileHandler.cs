/*
 * Wraps one file path for whole-file byte access: create prepares the parent folder, write
 * replaces the file's contents and getData reads all of it back, with errors in write and getData
 * logged rather than thrown.
 */
using UnityEngine; //需添加  
using System.IO;



public class FileHandler  
{ 
    public FileInfo file; 
    public FileHandler(string path) 
     { 
         file = new FileInfo(path); 
     } 
    public bool exist() 
     { 
         return file.Exists; 
     } 
    /// <summary>
    /// Only the folder is created; the file itself appears on the first write.
    /// </summary>
    public void create() 
     { 
         if (file.Exists) 
         { 
             return; 
         } 
             if (!Directory.Exists(file.DirectoryName)) 
         { 
              Directory.CreateDirectory(file.DirectoryName); 
         } 

     } 
    public void delect() 
     { 
         if (!file.Exists) 
         { 
             return; 
         } 

         file.Delete(); 
    } 
    public void write(byte[] data) 
    { 
         try 
          { 
               using FileStream f2 = file.Open(FileMode.Create, FileAccess.Write); 
               f2.Write(data, 0, data.Length); 
               f2.Flush(); 
               f2.Close(); 
          } catch ( System.Exception e) 
          { 
               Debug.LogError(e.StackTrace); 
          } 
    } 
    public byte[] getData() 
    { 
         byte[] bytes = null; 
         try 
          { 
               using FileStream f2 = file.OpenRead(); 
               bytes = new byte[f2.Length]; 
               f2.Read(bytes, 0, bytes.Length); 
               f2.Close(); 
          } catch ( System.Exception e) 
          { 
               Debug.LogError(e.StackTrace); 
          } 
         // bytes stays null when opening or reading fails, for example when the file does not
         // exist, and the caller receives null.
         if (bytes == null) 
         { 
             Debug.LogError("没有获取到数据"); 
         } 
         return bytes; 
    } 

}
