/*
 * Serialize appends each field's bytes to the stream and Deserialize reads them back in the same
 * layout, so a reader must request the same types in the same order the writer used; nothing in
 * the bytes records a type or a length. Both sides pick the encoding by type code, and arrays
 * recurse element by element.
 */
using System;
using System.Buffers.Binary;

/// <summary>
/// Base of the wire structs: writes and reads single fields, little-endian, in call order.
/// bool and byte take 1 byte, char 2 (UTF-16 code unit), arrays their elements one after another
/// (fixed length, no count).
/// </summary>
public class fcSerializedObject
{
	public void Serialize(ref fcByteStream stream, object value)
	{
		// Arrays are handled first because their type code is Object, which the switch below would
		// reject.
		Array array = value as Array;
		if (array != null)
		{
			foreach (object element in array)
			{
				Serialize(ref stream, element);
			}
			return;
		}

		byte[] bytes;
		// An enum value reports its underlying type's code, so it is written as that integer.
		switch (Type.GetTypeCode(value.GetType()))
		{
			case TypeCode.Boolean:	bytes = new byte[] { (byte)((bool)value ? 1 : 0) }; break;
			case TypeCode.Byte:		bytes = new byte[] { (byte)value }; break;
			case TypeCode.Int16:	bytes = new byte[2]; BinaryPrimitives.WriteInt16LittleEndian(bytes, (short)value); break;
			case TypeCode.UInt16:	bytes = new byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(bytes, (ushort)value); break;
			case TypeCode.Char:		bytes = new byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(bytes, (char)value); break;
			case TypeCode.Int32:	bytes = new byte[4]; BinaryPrimitives.WriteInt32LittleEndian(bytes, (int)value); break;
			case TypeCode.UInt32:	bytes = new byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(bytes, (uint)value); break;
			case TypeCode.Int64:	bytes = new byte[8]; BinaryPrimitives.WriteInt64LittleEndian(bytes, (long)value); break;
			case TypeCode.UInt64:	bytes = new byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(bytes, (ulong)value); break;
			// The float goes out as its raw IEEE bits: 1.0f becomes 0x3F800000, written as bytes
			// 00 00 80 3F.
			case TypeCode.Single:	bytes = new byte[4]; BinaryPrimitives.WriteInt32LittleEndian(bytes, BitConverter.SingleToInt32Bits((float)value)); break;
			// Types such as string or double have no case and throw.
			default: throw new NotSupportedException("fcSerializedObject: cannot write " + value.GetType());
		}
		stream.Write(bytes);
	}

	// Reads a value of the argument's type; an array argument gives the number of elements.
	public T Deserialize<T>(ref fcByteStream stream, T value)
	{
		// The runtime type of value wins over T, so an array argument supplies both the element
		// type and the length.
		object read = Read(stream, value != null ? value.GetType() : typeof(T), value);
		return (T)read;
	}

	private static object Read(fcByteStream stream, Type type, object value)
	{
		if (type.IsArray)
		{
			Type element_type = type.GetElementType();
			Array source = (Array)value;
			// The length comes from the passed array: passing new int[3] reads 12 bytes.
			Array array = Array.CreateInstance(element_type, source.Length);
			for (int i = 0; i < array.Length; ++i)
			{
				array.SetValue(Read(stream, element_type, null), i);
			}
			return array;
		}

		switch (Type.GetTypeCode(type))
		{
			case TypeCode.Boolean:	return stream.Read(1)[0] != 0;
			case TypeCode.Byte:		return stream.Read(1)[0];
			case TypeCode.Int16:	return BinaryPrimitives.ReadInt16LittleEndian(stream.Read(2));
			case TypeCode.UInt16:	return BinaryPrimitives.ReadUInt16LittleEndian(stream.Read(2));
			case TypeCode.Char:		return (char)BinaryPrimitives.ReadUInt16LittleEndian(stream.Read(2));
			case TypeCode.Int32:	return BinaryPrimitives.ReadInt32LittleEndian(stream.Read(4));
			case TypeCode.UInt32:	return BinaryPrimitives.ReadUInt32LittleEndian(stream.Read(4));
			case TypeCode.Int64:	return BinaryPrimitives.ReadInt64LittleEndian(stream.Read(8));
			case TypeCode.UInt64:	return BinaryPrimitives.ReadUInt64LittleEndian(stream.Read(8));
			// Mirrors the write side: four bytes are read as an int and reinterpreted as float
			// bits.
			case TypeCode.Single:	return BitConverter.Int32BitsToSingle(BinaryPrimitives.ReadInt32LittleEndian(stream.Read(4)));
			default: throw new NotSupportedException("fcSerializedObject: cannot read " + type);
		}
	}
}
