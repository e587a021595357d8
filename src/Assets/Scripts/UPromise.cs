/// <summary>
/// Then returns default(T) for any T; the class holds no state.
/// </summary>
public class UPromise
{
	// ------------------------------------------
	// Methodss
	// ------------------------------------------
	public T Then<T>()
	{
		return default(T);
	}
}
