using System;
using System.IO;
using System.Text;
using System.Buffers.Binary;

/// <summary>
/// Java's DataInputStream and DataOutputStream over a BinaryReader and a BinaryWriter: numbers are
/// big-endian, strings are an unsigned 16-bit byte count followed by UTF-8.
/// </summary>
public class JavaReader
{
	private BinaryReader reader;
	private BinaryWriter writer;

	public void setBinaryReader(BinaryReader reader)
	{
		this.reader = reader;
	}

	public void setBinaryWriter(BinaryWriter writer)
	{
		this.writer = writer;
	}

	/// <summary>
	/// A fresh writer over an empty memory buffer.
	/// </summary>
	public void initBinaryWrite()
	{
		this.writer = new BinaryWriter(new MemoryStream());
	}

	#region write

	public void writeInt(int v)
	{
		byte[] b = new byte[4];
		BinaryPrimitives.WriteInt32BigEndian(b, v);
		writer.Write(b);
	}

	public void writeLong(long v)
	{
		byte[] b = new byte[8];
		BinaryPrimitives.WriteInt64BigEndian(b, v);
		writer.Write(b);
	}

	public void writeShort(int v)
	{
		byte[] b = new byte[2];
		BinaryPrimitives.WriteInt16BigEndian(b, (short)v);
		writer.Write(b);
	}

	public void writeChar(int v)
	{
		writeShort(v);
	}

	public void writeFloat(float v)
	{
		byte[] b = new byte[4];
		BinaryPrimitives.WriteSingleBigEndian(b, v);
		writer.Write(b);
	}

	public void writeDouble(double v)
	{
		byte[] b = new byte[8];
		BinaryPrimitives.WriteDoubleBigEndian(b, v);
		writer.Write(b);
	}

	public void writeByte(int v)
	{
		writer.Write((byte)v);
	}

	public void writeBoolean(bool v)
	{
		writer.Write((byte)(v ? 1 : 0));
	}

	/// <summary>
	/// Unsigned 16-bit byte count, then the UTF-8 bytes; more than 65535 bytes throws, as in Java.
	/// </summary>
	public void writeUTF(string str)
	{
		byte[] b = Encoding.UTF8.GetBytes(str);
		if (b.Length > 65535)
		{
			throw new IOException("encoded string too long: " + b.Length + " bytes");
		}
		writeShort(b.Length);
		writer.Write(b);
	}

	public void write(byte[] b)
	{
		writer.Write(b);
	}

	public void flush()
	{
		writer.Flush();
	}

	/// <summary>
	/// Every byte written so far (the writer's memory buffer).
	/// </summary>
	public byte[] toByteArray()
	{
		writer.Flush();
		return ((MemoryStream)writer.BaseStream).ToArray();
	}

	/// <summary>
	/// The written bytes decoded as UTF-8, as DataBase.isLegal decodes them for the
	/// MD5 check.
	/// </summary>
	public string toString()
	{
		return Encoding.UTF8.GetString(toByteArray());
	}

	public void close()
	{
		if (reader != null)
		{
			reader.Close();
		}
		if (writer != null)
		{
			writer.Close();
		}
	}

	#endregion

	#region read

	/// <summary>
	/// Bytes left to read.
	/// </summary>
	public int available()
	{
		return (int)(reader.BaseStream.Length - reader.BaseStream.Position);
	}

	/// <summary>
	/// Reads up to len bytes into b at off and returns b.
	/// </summary>
	public byte[] read(byte[] b, int off, int len)
	{
		reader.Read(b, off, len);
		return b;
	}

	public byte[] read(byte[] b)
	{
		return read(b, 0, b.Length);
	}

	/// <summary>
	/// Fills b, or throws EndOfStreamException when fewer bytes are left.
	/// </summary>
	public void readFully(byte[] b)
	{
		int n = 0;
		while (n < b.Length)
		{
			int r = reader.Read(b, n, b.Length - n);
			if (r <= 0)
			{
				throw new EndOfStreamException();
			}
			n += r;
		}
	}

	private byte[] readBytes(int n)
	{
		byte[] b = new byte[n];
		readFully(b);
		return b;
	}

	public int readInt()
	{
		return BinaryPrimitives.ReadInt32BigEndian(readBytes(4));
	}

	public long readLong()
	{
		return BinaryPrimitives.ReadInt64BigEndian(readBytes(8));
	}

	public short readShort()
	{
		return BinaryPrimitives.ReadInt16BigEndian(readBytes(2));
	}

	public char readChar()
	{
		return (char)BinaryPrimitives.ReadUInt16BigEndian(readBytes(2));
	}

	public float readFloat()
	{
		return BinaryPrimitives.ReadSingleBigEndian(readBytes(4));
	}

	public double readDouble()
	{
		return BinaryPrimitives.ReadDoubleBigEndian(readBytes(8));
	}

	public byte readByte()
	{
		return readBytes(1)[0];
	}

	public bool readBoolean()
	{
		return readBytes(1)[0] != 0;
	}

	public string readUTF()
	{
		int len = BinaryPrimitives.ReadUInt16BigEndian(readBytes(2));
		return Encoding.UTF8.GetString(readBytes(len));
	}

	#endregion
}
