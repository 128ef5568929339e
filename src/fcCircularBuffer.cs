/*
 * Holds received bytes in a ring: Write appends at the tail and grows the array when full.
 * ReadOnly copies from the head without consuming anything, and Read copies and then advances the
 * head. Size is the count of unread bytes.
 */
using System;

/// <summary>
/// Receive ring buffer of fcNetClient: bytes are written at the tail and read (or peeked) at the head.
/// </summary>
public class fcCircularBuffer
{
	private byte[] _buffer;
	private int _head;
	private int _size;

	public fcCircularBuffer(int capacity)
	{
		_buffer = new byte[capacity];
	}

	public int Size
	{
		get { return _size; }
	}

	public void Write(byte[] data, int count)
	{
		if (_size + count > _buffer.Length)
		{
			// Grows to double the length or to the exact size needed, whichever is larger.
			// ReadOnly unrolls the old contents to index 0 before the swap, which is why the head
			// is then reset.
			byte[] bigger = new byte[Math.Max(_buffer.Length * 2, _size + count)];
			ReadOnly(bigger, _size);
			_buffer = bigger;
			_head = 0;
		}
		int tail = (_head + _size) % _buffer.Length;
		int first = Math.Min(count, _buffer.Length - tail);
		Array.Copy(data, 0, _buffer, tail, first);
		Array.Copy(data, first, _buffer, 0, count - first);
		_size += count;
	}

	public void ReadOnly(byte[] data, int count)
	{
		if (count > _size)
		{
			throw new InvalidOperationException("fcCircularBuffer: not enough data");
		}
		// A span that wraps is copied in two parts; when it does not wrap, the second copy has
		// length 0.
		int first = Math.Min(count, _buffer.Length - _head);
		Array.Copy(_buffer, _head, data, 0, first);
		Array.Copy(_buffer, 0, data, first, count - first);
	}

	public void Read(byte[] data, int count)
	{
		ReadOnly(data, count);
		_head = (_head + count) % _buffer.Length;
		_size -= count;
	}
}
