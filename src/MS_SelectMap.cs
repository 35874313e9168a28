 
/// <summary>
/// Passes scene Lock and Unlock on to the map selector after the base handling.
/// </summary>
public class MS_SelectMap : MgrScene
{
	public SelectMap _selectMap;

	public override void Lock ()
	{
		base.Lock ();

		_selectMap.MapLock (true);
	}

	public override void Unlock ()
	{
		base.Unlock ();

		_selectMap.MapLock (false);
	}
}
