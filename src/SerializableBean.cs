/*
 * Converts an object's public instance fields into a tagged binary record and back, finding the
 * fields at run time through reflection. write emits, for each field, its name, a one-byte type
 * tag and the value, then closes with the name "Z" and TYPE_END; getData runs write into a fresh
 * buffer and returns the bytes. read(byte[]) opens a stream over such bytes, and read(JavaReader)
 * walks the entries, matching each name to a field, decoding by tag and storing the result. Nested
 * beans, whether in a single field, an array or a List, go through saveBean as a length-prefixed
 * sub-record. The reader cuts each one out and decodes it from its own byte copy.
 */
using System.Collections.Generic;
using System.IO;
using System; 
using System.Collections;
using System.Reflection;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Timers;
using System.Linq;
using Object = UnityEngine.Object;



/// <summary>
/// 可序列化 Bean 
/// </summary>
public class SerializableBean
{
	/// <summary>
	/// Each byte constant below is a tag that write puts after a field name and that read branches
	/// on. Changing a value stops bytes written with the old value from being read back, so new
	/// kinds need new numbers.
	/// </summary>
	private const long serialVersionUID = 1L;  
	//类型定义
	//结束类型
	public const byte TYPE_END = 0xff;
	//no value: the tag alone, with no payload
	public const byte TYPE_NULL = 0xfe;
	//boolean
	public const byte TYPE_BOOLEAN = 0;
	//byte
	public const byte TYPE_BYTE = 1;
	//short
	public const byte TYPE_SHORT = 2;
	//int
	public const byte TYPE_INT = 3;
	//float
	public const byte TYPE_FLOAT = 4;
	//long
	public const byte TYPE_LONG = 5;
	//double
	public const byte TYPE_DOUBLE = 6;
	//string
	public const byte TYPE_STRING = 7;
	//bean
	public const byte TYPE_BEAN = 8;
	//抗破解的AntiCrackNum
	public const byte TYPE_ANTI_CRACK_NUM = 33;
	//抗破解的AntiCrackNumF
	public const byte TYPE_ANTI_CRACK_NUMF = 34;
	//抗破解的AntiCrackNumL
	public const byte TYPE_ANTI_CRACK_NUML = 35;
	//类型定义 - 数组
	//bool[]
	public const byte TYPE_BOOL_ARRAY = 9;
	//byte[]
	public const byte TYPE_BYTE_ARRAY = 10;
	//short[]
	public const byte TYPE_SHORT_ARRAY = 11;
	//int[]
	public const byte TYPE_INT_ARRAY = 12;
	//float[]
	public const byte TYPE_FLOAT_ARRAY = 13;
	//long[]
	public const byte TYPE_LONG_ARRAY = 14;
	//double[]
	public const byte TYPE_DOUBLE_ARRAY = 15;
	//string[]
	public const byte TYPE_STRING_ARRAY = 16;
	//bean[]
	public const byte TYPE_BEAN_ARRAY = 17;
	//抗破解的AntiCrackNumF[]
	public const byte TYPE_ANTI_CRACK_NUMF_ARRAY = 18;
	//抗破解的AntiCrackNum[]
	public const byte TYPE_ANTI_CRACK_NUM_ARRAY = 19;
	//抗破解的AntiCrackNumL[]
	public const byte TYPE_ANTI_CRACK_NUML_ARRAY = 20;
	//类型定义 - 可扩展数组
	//List<Boolean>
	public const byte TYPE_BOOL_ARRAYLIST = 21;
	//List<Byte>
	public const byte TYPE_BYTE_ARRYALIST = 22;
	//List<Short>
	public const byte TYPE_SHORT_ARRAYLIST = 23;
	//List<Integer>
	public const byte TYPE_INT_ARRAYLIST = 24;
	//List<Float>
	public const byte TYPE_FLOAT_ARRAYLIST = 25;
	//List<Long>
	public const byte TYPE_LONG_ARRAYLIST = 26;
	//List<Double>
	public const byte TYPE_DOUBLE_ARRAYLIST = 27;
	//List<String>
	public const byte TYPE_STRING_ARRAYLIST = 28;
	//List<Bean>
	public const byte TYPE_BEAN_ARRAYLIST = 29;
	//List<Integer[]>
	public const byte TYPE_INT_ARRAYLISTINT = 40;
	//List<Integer[][]>
	public const byte TYPE_INT_ARRAYLISTINTINT = 41;
	//List<AntiCrackNum>
	public const byte TYPE_ANTI_CRACK_NUM_ARRAYLIST = 36;
	//List<AntiCrackNumF>
	public const byte TYPE_ANTI_CRACK_NUMF_ARRAYLIST = 37;
	//List<AntiCrackNumL>
	public const byte TYPE_ANTI_CRACK_NUML_ARRAYLIST = 38;
	//类型定义 - 二维数组
	//bool[][]
	public const byte TYPE_BOOL_ARRAY_D2 = 30;
	//int[][]
	public const byte TYPE_INT_ARRAY_D2 = 31;
	//string[][]
	public const byte TYPE_STRING_ARRAY_D2 = 32;

	/// <summary>
	/// saveBean uses this type for null slots. It has no public instance fields, so its record is
	/// only the "Z" name and TYPE_END, and reading that record into any bean leaves its fields
	/// unchanged.
	/// </summary>
	public SerializableBean()
	{
	}

	/// <summary>
	/// Returns the whole record as bytes. When write fails, or on IOException (its trace is logged),
	/// null is returned, so callers must check for null.
	/// </summary>
	public byte[] getData()
	{
		// Only IOException is caught here; write catches everything else itself and reports it
		// through its return value.
		try
		{
			// The same JavaReader type serves as the writer here; initBinaryWrite must run before
			// write sends anything to it.
			JavaReader dos = new JavaReader();
			dos.initBinaryWrite();  
			// A failed write leaves a partial record with no end marker, so no bytes are given.
			if (!write(dos))
			{
				return null;
			}
			dos.flush();  
			byte[] data = dos.toByteArray();
			dos.close();
			return data;
		}
		catch (IOException e)
		{
			Debug.Log(e.StackTrace);
		}
		return null;
	}

	//获取类属性
	private System.Reflection.FieldInfo[] getClassFields()
	{
		// With no binding flags, GetFields returns public fields only, both instance and static,
		// including public fields inherited from base classes. Their order is not relied on,
		// because read matches entries by name.
		Type clazz = this.GetType();
		System.Reflection.FieldInfo[] targetFields = clazz.GetFields();

		return targetFields;
	}

	//根据属性名获取属性
	private static System.Reflection.FieldInfo getField(System.Reflection.FieldInfo[] fields, string name)
	{
		// This is a linear search on the exact name that returns the first match. It gives null
		// when the record names a field this class lacks, and read then decodes that value and
		// drops it.
		for (int i = 0; i < fields.Length; i++)
		{
			if (fields[i].Name.Equals(name))
			{
				return fields[i];
			}
		}
		return null;
	}

	//读取长度，每个元素至少占用一个字节，长度不能超过剩余数据
	private static int readLength(JavaReader dis)
	{
		// Each element or byte takes at least one byte, so a count larger than the bytes left
		// cannot be valid. For example, with 12 bytes left a count of 3 passes, but a count of 20
		// throws, and the caller's catch ends the read.
		int n = dis.readInt();
		if (n < 0 || n > dis.available())
		{
			throw new IOException("invalid length: " + n);
		}
		return n;
	}

	//把bean写到JavaReader
	public virtual bool write(JavaReader dou)
	{
		// success stays true unless an exception escapes the loop. The catch then clears it, and
		// getData turns that into a null result.
		bool success = true;
		try
		{
			System.Reflection.FieldInfo[] targetFields = getClassFields();

			foreach (System.Reflection.FieldInfo field in targetFields)
			{
				// Static and const fields are public too, so they appear in the list; skipping
				// them keeps the record to per-instance state.
				if (field.IsStatic || field.IsPrivate)
				{
					continue;
				}

				// The name comes before the tag. read looks the field up by this name, so after a
				// rename, data saved under the old name is decoded and dropped.
				dou.writeUTF(field.Name);
				object o = field == null ? null : field.GetValue(this);

				// A null field is replaced so that every public field still gets a tag. Strings
				// become "", arrays and Lists an empty one of their type, and other types get a new
				// instance from this assembly. If that instance is still null, the name gets
				// TYPE_NULL.
				if (o == null && field != null)
				{
					if (field.FieldType == typeof(string))
					{
						o = string.Empty;
					}
					else
					{
						string typeName = field.FieldType.FullName;
						// Assembly.CreateInstance searches only this class's assembly and returns
						// null for types defined elsewhere, such as List; the next check covers
						// that case.
						o = field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : this.GetType().Assembly.CreateInstance(typeName);
						if (o == null && typeName.StartsWith("System.Collections.Generic.List"))
						{
							o = Activator.CreateInstance(field.FieldType);
						}
					}
				}

				// The checks compare the runtime type of the value, so each field matches one
				// branch. For example, a uint field matches none of them and ends in the
				// unknown-type branch, which writes TYPE_NULL.
				if (o is bool)
				{
					dou.writeByte(TYPE_BOOLEAN);
					dou.writeBoolean((bool)o);
				}
				else if (o is byte)
				{
					dou.writeByte(TYPE_BYTE);
					dou.writeByte((byte)o);
				}
				else if (o is short)
				{
					dou.writeByte(TYPE_SHORT);
					dou.writeShort((short)o);
				}
				else if (o is int)
				{
					dou.writeByte(TYPE_INT);
					dou.writeInt((int)o);
				}
				else if (o is long)
				{
					dou.writeByte(TYPE_LONG);
					dou.writeLong((long)o);
				}
				else if (o is float)
				{
					dou.writeByte(TYPE_FLOAT);
					dou.writeFloat((float)o);
				}
				else if (o is double)
				{
					dou.writeByte(TYPE_DOUBLE);
					dou.writeDouble((double)o);
				}
				else if (o is string)
				{
					dou.writeByte(TYPE_STRING);
					dou.writeUTF((string)o);
				}
				else if (o is AntiCrackNum)
				{
					// Anti-crack numbers are stored as the plain value from getValue, and read
					// rebuilds them with the constructor, so only that value crosses the stream.
					dou.writeByte(TYPE_ANTI_CRACK_NUM);
					AntiCrackNum n = (AntiCrackNum)o;
					dou.writeInt(n.getValue());
				}
				else if (o is AntiCrackNumF)
				{
					dou.writeByte(TYPE_ANTI_CRACK_NUMF);
					AntiCrackNumF n = (AntiCrackNumF)o;
					dou.writeFloat(n.getValue());
				}
				else if (o is AntiCrackNumL)
				{
					dou.writeByte(TYPE_ANTI_CRACK_NUML);
					AntiCrackNumL n = (AntiCrackNumL)o;
					dou.writeLong(n.getValue());
				}
				else if (o is SerializableBean)
				{
					// The nested bean becomes a length-prefixed sub-record through saveBean, which
					// lets the reader take exactly its bytes.
					dou.writeByte(TYPE_BEAN);
					SerializableBean bean = (SerializableBean)o;
					if (bean == null)
					{
						saveBean(dou, new SerializableBean());
					}
					else
					{
						saveBean(dou, bean);
					}
				}
				else if (o is bool[])
				{
					dou.writeByte(TYPE_BOOL_ARRAY);
					bool[] bs = (bool[])o;
					// Arrays are written as an int length and then the elements. For example,
					// int[] {7, 9} gives tag 12, then 2, then 7 and 9.
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeBoolean(bs[i]);
					}
				}
				else if (o is byte[])
				{
					// Bytes go out as one block after the length, rather than element by element.
					dou.writeByte(TYPE_BYTE_ARRAY);
					byte[] bs = (byte[])o;
					dou.writeInt(bs.Length);
					dou.write(bs);
				}
				else if (o is short[])
				{
					dou.writeByte(TYPE_SHORT_ARRAY);
					short[] bs = (short[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeShort(bs[i]);
					}
				}
				else if (o is int[])
				{
					dou.writeByte(TYPE_INT_ARRAY);
					int[] bs = (int[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeInt(bs[i]);
					}
				}
				else if (o is long[])
				{
					dou.writeByte(TYPE_LONG_ARRAY);
					long[] bs = (long[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeLong(bs[i]);
					}
				}
				else if (o is float[])
				{
					dou.writeByte(TYPE_FLOAT_ARRAY);
					float[] bs = (float[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeFloat(bs[i]);
					}
				}
				else if (o is double[])
				{
					dou.writeByte(TYPE_DOUBLE_ARRAY);
					double[] bs = (double[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeDouble(bs[i]);
					}
				}
				else if (o is string[])
				{
					dou.writeByte(TYPE_STRING_ARRAY);
					string[] bs = (string[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeUTF(bs[i]);
					}
				}
				else if (o is AntiCrackNum[])
				{
					dou.writeByte(TYPE_ANTI_CRACK_NUM_ARRAY);
					AntiCrackNum[] bs = (AntiCrackNum[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeInt(bs[i].getValue());
					}
				}
				else if (o is AntiCrackNumF[])
				{
					dou.writeByte(TYPE_ANTI_CRACK_NUMF_ARRAY);
					AntiCrackNumF[] bs = (AntiCrackNumF[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeFloat(bs[i].getValue());
					}
				}
				else if (o is AntiCrackNumL[])
				{
					dou.writeByte(TYPE_ANTI_CRACK_NUML_ARRAY);
					AntiCrackNumL[] bs = (AntiCrackNumL[])o;
					dou.writeInt(bs.Length);
					for (int i = 0; i < bs.Length; i++)
					{
						dou.writeLong(bs[i].getValue());
					}
				}
				else if (o is SerializableBean[])
				{
					dou.writeByte(TYPE_BEAN_ARRAY);
					SerializableBean[] beans = (SerializableBean[])o;
					dou.writeInt(beans.Length);

					// A null slot still gets a placeholder record, so the number of records always
					// equals the length written above. On read, that slot gets a fresh bean whose
					// fields keep their defaults.
					for (int i = 0; i < beans.Length; i++)
					{
						if (beans[i] == null)
						{
							saveBean(dou, new SerializableBean());
						}
						else
						{
							saveBean(dou, beans[i]);
						}
					}
				}
				else if (o is bool[][])
				{
					// Jagged arrays write the outer length, then each row's own length before its
					// elements. For example, {{true},{false,true}} gives 2, 1, true, 2, false,
					// true.
					dou.writeByte(TYPE_BOOL_ARRAY_D2);
					bool[][] arrays = (bool[][])o;
					dou.writeInt(arrays.Length);
					for (int i = 0; i < arrays.Length; i++)
					{
						dou.writeInt(arrays[i].Length);
						for (int j = 0; j < arrays[i].Length; j++)
						{
							dou.writeBoolean(arrays[i][j]);
						}
					}
				}
				else if (o is int[][])
				{
					dou.writeByte(TYPE_INT_ARRAY_D2);
					int[][] arrays = (int[][])o;
					dou.writeInt(arrays.Length);
					for (int i = 0; i < arrays.Length; i++)
					{
						dou.writeInt(arrays[i].Length);
						for (int j = 0; j < arrays[i].Length; j++)
						{
							dou.writeInt(arrays[i][j]);
						}
					}
				}
				else if (o is string[][])
				{
					dou.writeByte(TYPE_STRING_ARRAY_D2);
					string[][] arrays = (string[][])o;
					dou.writeInt(arrays.Length);
					for (int i = 0; i < arrays.Length; i++)
					{
						dou.writeInt(arrays[i].Length);
						for (int j = 0; j < arrays[i].Length; j++)
						{
							dou.writeUTF(arrays[i][j]);
						}
					}
				}
				else if (field.FieldType.FullName.StartsWith("System.Collections.Generic.List"))
				{
					// Three levels of counts are written, one before each list, array and row, and
					// then the ints. For example, one element {{1,2}} gives 1, 1, 2, 1, 2.
					if (o is List<int[][]>)
					{
						dou.writeByte(TYPE_INT_ARRAYLISTINTINT);
						List<int[][]> intarrays = (List<int[][]>)o;
						dou.writeInt(intarrays.Count);
						for (int i = 0; i < intarrays.Count; i++)
						{
							int[][] intarray = intarrays[i];
							dou.writeInt(intarray.Length);
							for (int j = 0; j < intarray.Length; j++)
							{
								int[] intarray2 = intarray[j];
								dou.writeInt(intarray2.Length);
								for (int k = 0; k < intarray2.Length; k++)
								{
									dou.writeInt(intarray2[k]);
								}
							}
						}
					}
					else if (o is List<int[]>)
					{
						dou.writeByte(TYPE_INT_ARRAYLISTINT);
						List<int[]> intarrays = (List<int[]>)o;
						dou.writeInt(intarrays.Count);
						for (int i = 0; i < intarrays.Count; i++)
						{
							int[] intarray = intarrays[i];
							dou.writeInt(intarray.Length);
							for (int j = 0; j < intarray.Length; j++)
							{
								dou.writeInt(intarray[j]);
							}
						}
					}
					else if (o is List<int>)
					{
						dou.writeByte(TYPE_INT_ARRAYLIST);
						List<int> integers = (List<int>)o;
						dou.writeInt(integers.Count);
						for (int i = 0; i < integers.Count; i++)
						{
							dou.writeInt(integers[i]);
						}
					}
					else if (o is List<long>)
					{
						dou.writeByte(TYPE_LONG_ARRAYLIST);
						List<long> bs = (List<long>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeLong(bs[i]);
						}
					}
					else if (o is List<string>)
					{
						dou.writeByte(TYPE_STRING_ARRAYLIST);
						List<string> bs = (List<string>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeUTF(bs[i]);
						}
					}
					else if (o is List<short>)
					{
						dou.writeByte(TYPE_SHORT_ARRAYLIST);
						List<short> bs = (List<short>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeShort(bs[i]);
						}
					}
					else if (o is List<byte>)
					{
						dou.writeByte(TYPE_BYTE_ARRYALIST);
						List<byte> bs = (List<byte>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeByte(bs[i]);
						}
					}
					else if (o is List<bool>)
					{
						dou.writeByte(TYPE_BOOL_ARRAYLIST);
						List<bool> bs = (List<bool>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeBoolean(bs[i]);
						}
					}
					else if (o is List<double>)
					{
						dou.writeByte(TYPE_DOUBLE_ARRAYLIST);
						List<double> bs = (List<double>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeDouble(bs[i]);
						}
					}
					else if (o is List<float>)
					{
						dou.writeByte(TYPE_FLOAT_ARRAYLIST);
						List<float> bs = (List<float>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeFloat(bs[i]);
						}
					}
					else if (o is List<AntiCrackNum>)
					{
						dou.writeByte(TYPE_ANTI_CRACK_NUM_ARRAYLIST);
						List<AntiCrackNum> bs = (List<AntiCrackNum>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeInt(bs[i].getValue());
						}
					}
					else if (o is List<AntiCrackNumF>)
					{
						dou.writeByte(TYPE_ANTI_CRACK_NUMF_ARRAYLIST);
						List<AntiCrackNumF> bs = (List<AntiCrackNumF>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeFloat(bs[i].getValue());
						}
					}
					else if (o is List<AntiCrackNumL>)
					{
						dou.writeByte(TYPE_ANTI_CRACK_NUML_ARRAYLIST);
						List<AntiCrackNumL> bs = (List<AntiCrackNumL>)o;
						dou.writeInt(bs.Count);
						for (int i = 0; i < bs.Count; i++)
						{
							dou.writeLong(bs[i].getValue());
						}
					}
					else
					{
						// Any other List is treated as a list of beans. Each element is cast to
						// SerializableBean; a non-bean element throws, the catch below records the
						// failure, and write returns false.
						dou.writeByte(TYPE_BEAN_ARRAYLIST);
						System.Collections.IList beans = (System.Collections.IList)o;
						dou.writeInt(beans.Count);
						for (int i = 0; i < beans.Count; i++)
						{
							if (beans[i] == null)
							{
								saveBean(dou, new SerializableBean());
							}
							else
							{
								saveBean(dou, (SerializableBean)beans[i]);
							}
						}
					}
				}
				else if (o != null)
				{
					// Types with no tag get TYPE_NULL and no value, so the reader takes just that
					// byte and stays in step with the entries after it.
					dou.writeByte(TYPE_NULL);
					Debug.Log("未知类型===" + o.GetType());
				}
				else
				{
					// A field that is still null after the replacement step above gets only the
					// TYPE_NULL tag, and its name is logged.
					dou.writeByte(TYPE_NULL);
					Debug.Log("null   " + field.Name);
				}
			}
			// The end marker is an entry named "Z" with tag TYPE_END. read consumes the name and
			// then stops at the tag.
			dou.writeUTF("Z");
			dou.writeByte(TYPE_END);
		}
		catch (Exception e)
		{
			// The stream may already hold part of a record at this point; getData discards it by
			// returning null.
			success = false;
			Debug.LogError(e.StackTrace);
		}
		return success;
	}

	/// <summary>
	/// Exceptions are logged, not rethrown. Fields set before a fault keep their new values, and
	/// the rest keep their old ones.
	/// </summary>
	public void read(byte[] data)
	{
		try
		{
			JavaReader dis = new JavaReader();
			// The bytes are wrapped in a memory stream, so available() counts the bytes still
			// unread in this record.
			dis.setBinaryReader(new BinaryReader(new MemoryStream(data)));
			read(dis);
			dis.close();
		}
		catch (Exception e)
		{
			Debug.Log(e.StackTrace);
		}
	}

	public virtual void read(JavaReader dis)
	{


		System.Reflection.FieldInfo[] targetFields = getClassFields();

		// The name is kept outside the loop so the catch can report which entry was being read
		// when the fault happened.
		string s_name = string.Empty;

		try
		{
			byte type;

			// Reading stops at TYPE_END or when the bytes run out, so a record with no end marker
			// is read until its last byte.
			while (dis.available() > 0)
			{
				s_name = dis.readUTF();

				type = dis.readByte();

				// An entry whose name matches no field is still decoded, which keeps the stream
				// aligned, but its value is not stored.
				System.Reflection.FieldInfo field = getField(targetFields, s_name);
				object o = field == null ? null : field.GetValue(this);
				// The field's current value serves as a template. Its runtime type picks the class
				// for nested beans, and existing arrays and Lists are filled in place.
				if (o == null && field != null)
				{
					///通过反射创建实例
					string typeName = field.FieldType.FullName;
					// CreateInstance searches only this class's assembly. Framework types such as
					// List are not found there and come back null, hence the generic fallback
					// below. An array has no parameterless constructor, so it starts empty.
					o = field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : this.GetType().Assembly.CreateInstance(typeName);

					if (o == null && field.FieldType.FullName.StartsWith("System.Collections.Generic.List"))
					{
						// List<T> is rebuilt from the field's generic argument, so the new list
						// has exactly the declared element type.
						Type[] typeArgs = field.FieldType.GetGenericArguments();
						if (typeArgs != null && typeArgs.Length > 0)
						{
							Type elementType = typeArgs[0];
							Type listType = typeof(List<>).MakeGenericType(new Type[] { elementType });
							o = Activator.CreateInstance(listType);
						}
					}
				}
				// result stays null unless a branch sets it, and whatever it holds at the end of
				// this pass is stored in the field.
				object result = null;
				if (type == TYPE_BOOLEAN)
				{
					result = dis.readBoolean();
				}
				else if (type == TYPE_BYTE)
				{
					result = dis.readByte();
				}
				else if (type == TYPE_SHORT)
				{
					result = dis.readShort();
				}
				else if (type == TYPE_INT)
				{
					result = dis.readInt();
				}
				else if (type == TYPE_LONG)
				{
					result = dis.readLong();
				}
				else if (type == TYPE_FLOAT)
				{
					result = dis.readFloat();
				}
				else if (type == TYPE_DOUBLE)
				{
					result = dis.readDouble();
				}
				else if (type == TYPE_STRING)
				{
					result = dis.readUTF();
				}
				else if (type == TYPE_ANTI_CRACK_NUM)
				{
					result = new AntiCrackNum(dis.readInt());
				}
				else if (type == TYPE_ANTI_CRACK_NUMF)
				{
					result = new AntiCrackNumF(dis.readFloat());
				}
				else if (type == TYPE_ANTI_CRACK_NUML)
				{
					result = new AntiCrackNumL(dis.readLong());
				}
				else if (type == TYPE_BEAN)
				{
					// With no instance to read into, the sub-record's bytes are consumed and
					// skipped, and result stays null.
					if (o == null)
					{
						int len = readLength(dis);
						byte[] bs = new byte[len];
						dis.readFully(bs);
					}
					else
					{
						// The nested record is read from its own bytes, so a fault inside it cannot
						// move the parent off its next entry.
						int len = readLength(dis);
						byte[] bs = new byte[len];
						dis.readFully(bs);

						// The type is looked up by its full name, so a type in a namespace or nested
						// in another class is found too.
						SerializableBean bean = (SerializableBean)o.GetType().Assembly.CreateInstance(o.GetType().FullName);
						bean.read(bs);
						result = bean;
					}
				}
				else if (type == TYPE_BOOL_ARRAY)
				{
					int n = readLength(dis);
					bool[] bs = new bool[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readBoolean();
					}
					result = bs;
				}
				else if (type == TYPE_BYTE_ARRAY)
				{
					int n = readLength(dis);
					byte[] bs = new byte[n];
					dis.read(bs);
					result = bs;
				}
				else if (type == TYPE_SHORT_ARRAY)
				{
					int n = readLength(dis);
					short[] bs = new short[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readShort();
					}
					result = bs;
				}
				else if (type == TYPE_INT_ARRAY)
				{
					int n = readLength(dis);
					int[] bs = new int[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readInt();
					}
					result = bs;
				}
				else if (type == TYPE_LONG_ARRAY)
				{
					int n = readLength(dis);
					long[] bs = new long[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readLong();
					}
					result = bs;
				}
				else if (type == TYPE_FLOAT_ARRAY)
				{
					int n = readLength(dis);
					float[] bs = new float[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readFloat();
					}
					result = bs;
				}
				else if (type == TYPE_DOUBLE_ARRAY)
				{
					int n = readLength(dis);
					double[] bs = new double[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readDouble();
					}
					result = bs;
				}
				else if (type == TYPE_STRING_ARRAY)
				{
					int n = readLength(dis);
					String[] bs = new String[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = dis.readUTF();
					}
					result = bs;
				}
				else if (type == TYPE_ANTI_CRACK_NUM_ARRAY)
				{
					int n = readLength(dis);
					AntiCrackNum[] bs = new AntiCrackNum[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = new AntiCrackNum(dis.readInt());
					}
					result = bs;
				}
				else if (type == TYPE_ANTI_CRACK_NUMF_ARRAY)
				{
					int n = readLength(dis);
					AntiCrackNumF[] bs = new AntiCrackNumF[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = new AntiCrackNumF(dis.readFloat());
					}
					result = bs;
				}
				else if (type == TYPE_ANTI_CRACK_NUML_ARRAY)
				{
					int n = readLength(dis);
					AntiCrackNumL[] bs = new AntiCrackNumL[n];
					for (int i = 0; i < bs.Length; i++)
					{
						bs[i] = new AntiCrackNumL(dis.readLong());
					}
					result = bs;
				}
				else if (type == TYPE_INT_ARRAYLISTINT)
				{
					// The outer count is read with a plain readInt, while each inner length goes
					// through readLength. A negative outer count runs the loop zero times and
					// gives an empty list.
					int n = dis.readInt();
					List<int[]> list = new List<int[]>();
					for (int i = 0; i < n; i++)
					{
						int len = readLength(dis);
						int[] bs = new int[len];
						for (int j = 0; j < bs.Length; j++)
						{
							bs[j] = dis.readInt();
						}
						list.Add(bs);
					}
					result = list;
				}
				else if (type == TYPE_INT_ARRAYLISTINTINT)
				{
					// Decoding mirrors write: a list count, then for each element a row count,
					// then each row's length and ints.
					int n = dis.readInt();
					List<int[][]> list = new List<int[][]>();
					for (int i = 0; i < n; i++)
					{
						int len1 = readLength(dis);
						int[][] bs = new int[len1][];
						for (int j = 0; j < bs.Length; j++)
						{
							int len = readLength(dis);
							bs[j] = new int[len];
							for (int k = 0; k < len; k++)
							{
								bs[j][k] = dis.readInt();
							}
						}
						list.Add(bs);
					}
					result = list;
				}

				else if (type == TYPE_BEAN_ARRAY)
				{
					// Beans are placed into the existing array slot by slot. An array shorter than
					// the count read here is grown to it first.
					int len = dis.readInt();
					// With no array to fill, each length-prefixed bean record is skipped so the
					// next entry starts at the right byte.
					if (o == null)
					{
						for (int i = 0; i < len; i++)
						{
							int len2 = readLength(dis);
							byte[] bs = new byte[len2];
							dis.readFully(bs);
						}
					}
					else
					{
						// A reference-type array such as one of a bean subclass can be viewed as
						// object[] through array covariance, so slots can be set without knowing
						// the element type.
						object[] beans = (object[])o;
						if (beans.Length < len)
						{
							// For example, an existing array of 2 with a count of 3 becomes a new
							// array of 3: the two old references are copied and slot 2 starts
							// null. If the existing array is longer than the count, the extra
							// slots keep their old beans.
							object[] grown = (object[])Array.CreateInstance(o.GetType().GetElementType(), len);
							beans.CopyTo(grown, 0);
							beans = grown;
						}
						for (int i = 0; i < len; i++)
						{
							// A slot that is null in the current array takes a bean of the array's
							// element type. Each record is read from its own bytes.
							int len2 = readLength(dis);
							byte[] bs = new byte[len2];
							dis.readFully(bs);
							// A slot that already holds a bean is replaced by a new instance of
							// that bean's own type. This needs a public parameterless constructor.
							SerializableBean bean = (SerializableBean)Activator.CreateInstance(beans[i] == null ? o.GetType().GetElementType() : beans[i].GetType());
							bean.read(bs);
							beans[i] = bean;
						}
						result = beans;
					}
				}
				else if (type == TYPE_BOOL_ARRAY_D2)
				{
					// The two-dimensional kinds read an outer length and then a length per row,
					// matching the layout write uses.
					int n1 = readLength(dis);
					bool[][] bs1 = new bool[n1][];
					for (int i = 0; i < bs1.Length; i++)
					{
						bs1[i] = new bool[readLength(dis)];
						for (int j = 0; j < bs1[i].Length; j++)
						{
							bs1[i][j] = dis.readBoolean();
						}
					}
					result = bs1;
				}
				else if (type == TYPE_INT_ARRAY_D2)
				{
					int n1 = readLength(dis);
					int[][] bs1 = new int[n1][];
					for (int i = 0; i < bs1.Length; i++)
					{
						bs1[i] = new int[readLength(dis)];
						for (int j = 0; j < bs1[i].Length; j++)
						{
							bs1[i][j] = dis.readInt();
						}
					}
					result = bs1;
				}
				else if (type == TYPE_STRING_ARRAY_D2)
				{
					int n1 = readLength(dis);
					string[][] bs1 = new string[n1][];
					for (int i = 0; i < bs1.Length; i++)
					{
						bs1[i] = new string[readLength(dis)];
						for (int j = 0; j < bs1[i].Length; j++)
						{
							bs1[i][j] = dis.readUTF();
						}
					}
					result = bs1;
				}
				else if (type == TYPE_INT_ARRAYLIST || type == TYPE_LONG_ARRAYLIST || type == TYPE_STRING_ARRAYLIST
						|| type == TYPE_BEAN_ARRAYLIST || type == TYPE_SHORT_ARRAYLIST || type == TYPE_BYTE_ARRYALIST
						|| type == TYPE_BOOL_ARRAYLIST || type == TYPE_DOUBLE_ARRAYLIST || type == TYPE_FLOAT_ARRAYLIST
						|| type == TYPE_ANTI_CRACK_NUM_ARRAYLIST || type == TYPE_ANTI_CRACK_NUMF_ARRAYLIST || type == TYPE_ANTI_CRACK_NUML_ARRAYLIST)
				{
					// With no list to fill, each element is read and discarded at the width write
					// used for that tag, and bean elements are skipped by their byte-length
					// prefix.
					if (o == null)
					{
						int len = dis.readInt();
						for (int i = 0; i < len; i++)
						{
							if (type == TYPE_INT_ARRAYLIST)
							{
								dis.readInt();
							}
							else if (type == TYPE_LONG_ARRAYLIST)
							{
								dis.readLong();
							}
							else if (type == TYPE_STRING_ARRAYLIST)
							{
								dis.readUTF();
							}
							else if (type == TYPE_SHORT_ARRAYLIST)
							{
								dis.readShort();
							}
							else if (type == TYPE_BYTE_ARRYALIST)
							{
								dis.readByte();
							}
							else if (type == TYPE_BOOL_ARRAYLIST)
							{
								dis.readBoolean();
							}
							else if (type == TYPE_DOUBLE_ARRAYLIST)
							{
								dis.readDouble();
							}
							else if (type == TYPE_FLOAT_ARRAYLIST)
							{
								dis.readFloat();
							}
							else if (type == TYPE_ANTI_CRACK_NUM_ARRAYLIST)
							{
								dis.readInt();
							}
							else if (type == TYPE_ANTI_CRACK_NUMF_ARRAYLIST)
							{
								dis.readFloat();
							}
							else if (type == TYPE_ANTI_CRACK_NUML_ARRAYLIST)
							{
								dis.readLong();
							}
							else if (type == TYPE_BEAN_ARRAYLIST)
							{
								int len2 = readLength(dis);
								byte[] bs = new byte[len2];
								dis.readFully(bs);
							}
						}
					}
					else
					{
						// From here on, elements are decoded by the field's List type in type2,
						// not by the tag that was read; the two agree when the record was written
						// from the same class.
						if (field.FieldType.FullName.StartsWith("System.Collections.Generic.List"))
						{
							object temp = null;
							int type2 = 0;
							if (o is List<bool>)
							{
								type2 = TYPE_BOOL_ARRAYLIST;
								temp = o;
							}
							else if (o is List<byte>)
							{
								type2 = TYPE_BYTE_ARRYALIST;
								temp = o;
							}
							else if (o is List<Int16>)
							{
								type2 = TYPE_SHORT_ARRAYLIST;
								temp = o;
							}
							else if (o is List<int>)
							{
								type2 = TYPE_INT_ARRAYLIST;
								temp = o;
							}
							else if (o is List<long>)
							{
								type2 = TYPE_LONG_ARRAYLIST;
								temp = o;
							}
							else if (o is List<float>)
							{
								type2 = TYPE_FLOAT_ARRAYLIST;
								temp = o;
							}
							else if (o is List<double>)
							{
								type2 = TYPE_DOUBLE_ARRAYLIST;
								temp = o;
							}
							else if (o is List<String>)
							{
								type2 = TYPE_STRING_ARRAYLIST;
								temp = o;
							}
							else if (o is List<AntiCrackNum>)
							{
								type2 = TYPE_ANTI_CRACK_NUM_ARRAYLIST;
								temp = o;
							}
							else if (o is List<AntiCrackNumF>)
							{
								type2 = TYPE_ANTI_CRACK_NUMF_ARRAYLIST;
								temp = o;
							}
							else if (o is List<AntiCrackNumL>)
							{
								type2 = TYPE_ANTI_CRACK_NUML_ARRAYLIST;
								temp = o;
							}
							else
							{
								type2 = TYPE_BEAN_ARRAYLIST;
								temp = o;
							}

							// Elements are appended to the list the field already holds. Nothing
							// is cleared first, so items present before read stay in front.
							int len = dis.readInt();
							for (int i = 0; i < len; i++)
							{
								if (type2 == TYPE_BOOL_ARRAYLIST)
								{
									((List<bool>)temp).Add(dis.readBoolean());
								}
								else if (type2 == TYPE_BYTE_ARRYALIST)
								{
									((List<byte>)temp).Add(dis.readByte());
								}
								else if (type2 == TYPE_SHORT_ARRAYLIST)
								{
									((List<short>)temp).Add(dis.readShort());
								}
								else if (type2 == TYPE_INT_ARRAYLIST)
								{
									((List<int>)temp).Add(dis.readInt());
								}
								else if (type2 == TYPE_LONG_ARRAYLIST)
								{
									((List<long>)temp).Add(dis.readLong());
								}
								else if (type2 == TYPE_FLOAT_ARRAYLIST)
								{
									((List<float>)temp).Add(dis.readFloat());
								}
								else if (type2 == TYPE_DOUBLE_ARRAYLIST)
								{
									((List<double>)temp).Add(dis.readDouble());
								}
								else if (type2 == TYPE_STRING_ARRAYLIST)
								{
									((List<string>)temp).Add(dis.readUTF());
								}
								else if (type2 == TYPE_ANTI_CRACK_NUM_ARRAYLIST)
								{
									((List<AntiCrackNum>)temp).Add(new AntiCrackNum(dis.readInt()));
								}
								else if (type2 == TYPE_ANTI_CRACK_NUMF_ARRAYLIST)
								{
									((List<AntiCrackNumF>)temp).Add(new AntiCrackNumF(dis.readFloat()));
								}
								else if (type2 == TYPE_ANTI_CRACK_NUML_ARRAYLIST)
								{
									((List<AntiCrackNumL>)temp).Add(new AntiCrackNumL(dis.readLong()));
								}
								else if (type2 == TYPE_BEAN_ARRAYLIST)
								{
									// Each element is read from its own bytes, so a fault inside
									// one cannot move the list off its next element.
									int len2 = readLength(dis);
									byte[] bs = new byte[len2];
									dis.readFully(bs);
									// The element type is looked up by its name in this class's
									// assembly, and the new instance is filled from its own
									// sub-record bytes.
									string name = field.FieldType.GetGenericArguments()[0].ToString();
									object tempObj = this.GetType().Assembly.CreateInstance(name);
									((SerializableBean)tempObj).read(bs);
									((System.Collections.IList)temp).Add(tempObj);
								}
							}
							result = temp;
						}
						else
						{
							// A list tag on a field that is not a List is only logged; result
							// stays null, so the field is set to null below.
							Debug.Log("遇到未知类型：");
							Debug.Log("type=" + field.GetType());
							Debug.Log("field=" + field.Name);
							Debug.Log("property=" + o);
						}
					}
				}
				else if (type == TYPE_END)
				{
					// Any bytes after the end marker are left unread. For a nested bean, the end
					// marker closes its own sub-record.
					break;
				}
				else
				{
					// TYPE_NULL has no branch of its own, so it also lands here: the tag is logged
					// and a null result is stored in the field.
					Debug.LogError("读取到未知东西" + type);
				}
				// SetValue runs once per entry, so a later entry with the same name overwrites an
				// earlier one.
				if (field != null)
				{
					field.SetValue(this, result);
				}
			}
		}
		catch (Exception e)
		{
			// A fault ends the loop; the message, the entry name and the trace are logged
			// together.
			Debug.LogError(e.Message + s_name + '\n' + e.StackTrace);
		}
	}



	/// <summary>
	/// The bean is written into its own buffer first so its total byte count can go in front of it.
	/// For example, a bean with no public fields gives the "Z" name plus the end tag, preceded by
	/// that count.
	/// </summary>
	private static void saveBean(JavaReader dou, SerializableBean bean)
	{
		JavaReader subdou = new JavaReader();
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		System.IO.BinaryWriter subdos = new System.IO.BinaryWriter(stream);
		subdou.setBinaryWriter(subdos);
		// A nested bean that fails part way fails the parent's write too, rather than leave a
		// partial record inside it.
		if (!bean.write(subdou))
		{
			throw new IOException("bean not written: " + bean.GetType());
		}
		// The bytes are taken before the writer is closed, and only then are the count and the
		// bytes copied into the parent stream.
		byte[] subdata = subdou.toByteArray();
		dou.writeInt(subdata.Length);
		dou.write(subdata);
		subdos.Close();
	}
}
