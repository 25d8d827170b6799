/// <summary>
/// An array-backed stack that grows when full, so pooled objects can be pushed and popped without
/// allocating.
/// </summary>
public class BetterStack<T> {
	private T[] _buffer;
	private int _size;

	public BetterStack(int capacity) {
		_buffer = new T[capacity];
	}

	public bool Empty {
		get { return _size == 0; }
	}

	public void Push(T item) {
		if (_size == _buffer.Length) {
			System.Array.Resize(ref _buffer, System.Math.Max(4, _buffer.Length * 2));
		}
		_buffer[_size++] = item;
	}

	public T Pop() {
		T item = _buffer[--_size];
		_buffer[_size] = default(T);
		return item;
	}
}
