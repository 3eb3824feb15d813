/*
 * Keeps one record as a single file under the persistent data folder. Typed values are appended
 * one by one to the in-memory writer held in dou. storeRec then writes the collected bytes to
 * databasePath + databaseName, optionally followed by a 16-byte MD5 digest, replacing the old
 * file. Reading runs the other way: getRec loads the raw bytes, isLegal recomputes the digest over
 * all but the last 16 bytes and compares, and getCrackedRec or getCrackedInputStream drop those
 * bytes when the check passes. The anti flag decides both whether the digest is written and
 * whether it is checked, so set it the same way before storing and before reading.
 */
using UnityEngine;
using System.IO;

public class DataBase
{

    /// <summary>
    /// Already prefixed with AssetbundleBaseURL; the file name is appended to it with no separator
    /// in between.
    /// </summary>
    private string databasePath;
    private string databaseName;
    /// <summary>
    /// Collects values between construction and storeRec; every put and write method appends to it
    /// in call order.
    /// </summary>
    private JavaReader dou;

    //是否使用防盗字符串
    private bool anti = false;

    /// <summary>
    /// Leaves the path, name and writer unset, so only an instance from the two-argument
    /// constructor can store or load.
    /// </summary>
    public DataBase()
    {

    }

    //获取资源根目录
    public static string AssetbundleBaseURL
    {
        get
        {
            // The trailing slash lets a relative path be appended directly: path "save/" gives
            // persistentDataPath + "/save/".
            return Application.persistentDataPath + "/";
        }
    }

    public DataBase(string path, string name)
    {
        this.databasePath = AssetbundleBaseURL + path;
        this.databaseName = name;

        this.dou = new JavaReader();
        // This instance only uses its writer; every read builds a new reader over bytes loaded
        // from the file.
        this.dou.setBinaryReader(new BinaryReader(new MemoryStream()));
        this.dou.setBinaryWriter(new BinaryWriter(new MemoryStream()));
    }


    /// <summary>
    /// 设置是否使用防盗字符串 
    /// </summary>
    /// <param name="anti">If set to <c>true</c> anti.</param>
    public void setAntiCrack(bool anti)
    {
        this.anti = anti;
    }

    public void putInt(int i)
    {
        // Only IOException is caught and logged, so other exceptions from the writer reach the
        // caller; the other typed put and write methods follow the same rule.
        try
        {
            this.dou.writeInt(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putLong(long l)
    {
        try
        {
            this.dou.writeLong(l);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putFloat(float i)
    {
        try
        {
            this.dou.writeFloat(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putShort(int i)
    {
        try
        {
            // The cast keeps the low 16 bits, so 70000 is stored as 4464.
            this.dou.writeShort((short)i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putShort(short i)
    {
        try
        {
            this.dou.writeShort(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putChar(char c)
    {
        try
        {
            this.dou.writeChar(c);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putByte(byte i)
    {
        try
        {
            this.dou.writeByte(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putByte(short i)
    {
        try
        {
            this.dou.writeByte((byte)i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putByte(int i)
    {
        try
        {
            // The cast keeps the low 8 bits, so 300 is stored as 44 and -1 as 255.
            this.dou.writeByte((byte)i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putBool(bool b)
    {
        try
        {
            this.dou.writeBoolean(b);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putUTF(string str)
    {
        try
        {
            this.dou.writeUTF(str);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void putByteArray(byte[] data)
    {
        // Unlike the typed put methods, this one catches every exception type, not only
        // IOException.
        try
        {
            this.dou.write(data);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    /// <summary>
    /// 存记录.
    /// </summary>
    public void storeRec()
    {
        try
        {
            dou.flush();
           
            //如果使用防盗字符串
            if (anti)
            {
                 // The MD5 digest is 16 bytes and goes after the data, so a protected file is the
                 // data followed by exactly 16 digest bytes; every read method relies on that
                 // fixed tail.
                 byte[] data_md5= CatMD5.getMD5(dou.toString());
                 dou.write(data_md5);
            }

            dou.flush();
            byte[] b = dou.toByteArray();

            // Plain concatenation, so databasePath must end with a separator: path "data/" and
            // name "save.dat" give .../data/save.dat.
            string saveDatabaseroot = databasePath + databaseName;

            FileHandler fh = new FileHandler(saveDatabaseroot);
            // create only makes a missing parent folder; write opens the file with
            // FileMode.Create, which creates it or replaces what it held.
            if (!fh.exist())
            {
                fh.create();
            }
            fh.write(b);
        }
        catch (System.Exception e)
        {
            // Any failure while storing is logged together with the target path and not rethrown.
            Debug.Log(e.StackTrace);
            Debug.Log("cat-engineDatabase store to " + databasePath + databaseName + " failed!");
        }
    }

    public void delete()
    {
        // Does nothing when the file is absent, so a second call has no effect.
        FileInfo file = new FileInfo(databasePath + databaseName);
        if (file.Exists)
        {
            file.Delete();
        }
    }

    /// <summary>
    /// 获取数据库字节数组.无防盗机制
    /// </summary>
    /// <returns>The rec.</returns>
    public byte[] getRec()
    {
        byte[] b = null;

        // create prepares the folder but not the file, so a missing file still leads to getData
        // logging and returning null; callers must handle null.
        FileHandler fh = new FileHandler(databasePath + databaseName);
        if (!fh.exist())
        {
            fh.create();
        }
        b = fh.getData();

        return b;
    }

    /// <summary>
    /// 获取 防盗数据库字节数组结果
    /// </summary>
    /// <returns>The cracked rec.</returns>
    public byte[] getCrackedRec()
    {
        // On success the last 16 bytes are taken as the digest and dropped, so a 40-byte file
        // yields 24 bytes; a failed check returns the whole file, digest included.
        if (isLegal())
        {
            byte[] oldb = getRec();
            if (oldb == null)
            {
                return null;
            }
            //去除md5部分
            byte[] b = new byte[oldb.Length - 16];
            System.Array.Copy(oldb, 0, b, 0, b.Length);

            return b;

        }
        else
        {
            byte[] b = getRec();
            return b;
        }

    }

    /// <summary>
    /// 获取是否是正规版
    /// </summary>
    /// <returns><c>true</c>, if legal was ised, <c>false</c> otherwise.</returns>
    public bool isLegal()
    {
        //如果isAnti为true
        if (anti)
        {
            // The file is loaded fresh on each call, so the check reflects what is on disk now,
            // not what dou holds.
            byte[] b = this.getRec();
            if (b == null)
            {
                return false;
            }
            try
            {
                JavaReader di = new JavaReader();
                di.setBinaryReader(new BinaryReader(new MemoryStream(b)));

                // Everything except the last 16 bytes is data; a file shorter than 16 bytes gives
                // a negative length, the allocation throws, and the catch below reports the file
                // as not legal.
                byte[] data = new byte[di.available() - 16];
                byte[] md5_file = new byte[16];

                data = di.read(data, 0, data.Length);
                md5_file = di.read(md5_file, 0, md5_file.Length);

                // The data bytes are decoded as UTF-8 and hashed as a string; a single byte
                // differing from the stored digest fails the check.
                string str = System.Text.Encoding.UTF8.GetString(data);
                byte[] md5_gene = CatMD5.getMD5(str);

                for (int i = 0; i < md5_gene.Length; i++)
                {
                    if (md5_gene[i] != md5_file[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                Debug.Log(e.StackTrace);
                return false;
            }
        }

        // With anti off there is no digest to verify, so any file passes.
        return true;
    }

    //按照传入进来的经过防盗处理的字节流，进行正版检测
    public static bool isLegal(byte[] rec)
    {
        // Runs the same check as the instance isLegal on bytes the caller already holds, without
        // looking at the anti flag; null fails at once.
        if (rec == null)
        {
            return false;
        }
        try
        {
            JavaReader di = new JavaReader();
            di.setBinaryReader(new BinaryReader(new MemoryStream(rec)));

            byte[] data = new byte[di.available() - 16];
            byte[] md5_file = new byte[16];

            data = di.read(data, 0, data.Length);
            md5_file = di.read(md5_file, 0, md5_file.Length);

            string str = System.Text.Encoding.UTF8.GetString(data);
            byte[] md5_gene = CatMD5.getMD5(str);

            for (int i = 0; i < md5_gene.Length; i++)
            {
                if (md5_gene[i] != md5_file[i])
                {
                    return false;
                }
            }
            return true;
        }
        catch (System.Exception e)
        {
            Debug.Log(e.StackTrace);
            return false;
        }
    }


    /// <summary>
    /// 获取 数据库字节输入流，如果 有md5验证，则返回不含有md5验证部分的字节输入流，反之，返回全部数据的字节输入流
    /// </summary>
    /// <returns>The cracked input stream.</returns>
    public JavaReader getCrackedInputStream()
    {
        // Each call gives a new reader at position 0: over the data without its 16-byte tail when
        // isLegal passes, or over the whole file when it fails.
        if (isLegal())
        {
            byte[] oldb = getRec();
            if (oldb == null)
            {
                return null;
            }
            //去除md5部分
            byte[] b = new byte[oldb.Length - 16];
            System.Array.Copy(oldb, 0, b, 0, b.Length);

            JavaReader stream = new JavaReader();
            stream.setBinaryReader(new BinaryReader(new MemoryStream(b)));
            return stream;

        }
        else
        {
            //返回全部数据
            byte[] oldb = getRec();
            JavaReader stream = new JavaReader();
            stream.setBinaryReader(new BinaryReader(new MemoryStream(oldb)));
            return stream;
        }
    }

    /// 获取 数据库字节输入流 不管有没有 防盗部分
    public JavaReader getDataInputStream()
    {
        // No digest check and no trimming; returns null when the file cannot be read.
        byte[] b = getRec();
        if (b == null)
        {
            return null;
        }
        JavaReader stream = new JavaReader();
        stream.setBinaryReader(new BinaryReader(new MemoryStream(b)));
        return stream;
    }

    /// 判断此数据库文件是否已经存在
    public bool exists()
    {
        // Checks the file itself, whereas FileHandler.create only prepares its folder.
        return new FileInfo(databasePath + databaseName).Exists;
    }

    public void mk()
    {

    }

    /// <summary>
    /// The write methods mirror the put methods one for one and append to the same writer, so the
    /// two families can be mixed within one record.
    /// </summary>
    public void writeBoolean(bool b)
    {
        try
        {
            this.dou.writeBoolean(b);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeByte(byte i)
    {
        try
        {
            this.dou.writeByte(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeByte(int i)
    {
        try
        {
            this.dou.writeByte((byte)i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeByte(short i)
    {
        try
        {
            this.dou.writeByte((byte)i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeChar(char c)
    {
        try
        {
            this.dou.writeChar(c);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeFloat(float i)
    {
        try
        {
            this.dou.writeFloat(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeInt(int i)
    {
        try
        {
            this.dou.writeInt(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeLong(long l)
    {
        try
        {
            this.dou.writeLong(l);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeShort(int i)
    {
        try
        {
            this.dou.writeShort((short)i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeShort(short i)
    {
        try
        {
            this.dou.writeShort(i);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }

    public void writeUTF(string str)
    {
        try
        {
            this.dou.writeUTF(str);
        }
        catch (IOException e)
        {
            Debug.Log(e.StackTrace);
        }
    }
}
