using System;

/// <summary>
/// Byte buffer of the game protocol: values are appended at the end and read from a cursor.
/// </summary>
public class fcByteStream
{
	private byte[] _buffer;
	private int _length;
	private int _position;

	public fcByteStream()
	{
		_buffer = new byte[64];
	}

	public fcByteStream(byte[] data)
	{
		_buffer = (byte[])data.Clone();
		_length = data.Length;
	}

	public byte[] Data
	{
		get
		{
			byte[] data = new byte[_length];
			Array.Copy(_buffer, data, _length);
			return data;
		}
	}

	internal void Write(byte[] bytes)
	{
		if (_length + bytes.Length > _buffer.Length)
		{
			Array.Resize(ref _buffer, Math.Max(_buffer.Length * 2, _length + bytes.Length));
		}
		Array.Copy(bytes, 0, _buffer, _length, bytes.Length);
		_length += bytes.Length;
	}

	internal byte[] Read(int count)
	{
		if (_position + count > _length)
		{
			throw new IndexOutOfRangeException("fcByteStream: read past the end");
		}
		byte[] bytes = new byte[count];
		Array.Copy(_buffer, _position, bytes, 0, count);
		_position += count;
		return bytes;
	}

	// XORs every byte after the read cursor with key (undoes the sender's obfuscation).
	internal void Xor(byte key)
	{
		for (int i = _position; i < _length; ++i)
		{
			_buffer[i] ^= key;
		}
	}
}
