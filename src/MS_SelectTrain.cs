 
/// <summary>
/// Passes scene Lock and Unlock on to the train selector after the base handling.
/// </summary>
public class MS_SelectTrain : MgrScene 
{
	public SelectTrain _selectTrain;

	public override void Lock ()
	{
		base.Lock ();

		_selectTrain.TrainLock (true);
	}

	public override void Unlock ()
	{
		base.Unlock ();

		_selectTrain.TrainLock (false);
	}
}
