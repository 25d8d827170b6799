/// <summary>
/// Holds a value that is filled in later (an AudioManager fills its clips on LoadAndUnload), so the
/// box can be handed out before the value exists. Casting the box to T gives the current value.
/// </summary>
public class Box<T> {
	public T Value { get; set; }

	public static explicit operator T(Box<T> box) {
		return box == null ? default(T) : box.Value;
	}
}
