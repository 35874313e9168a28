/*
 * Three seconds after Start, non-free scenes ask the unlock manager. If CheckUnlock returns false,
 * the train is set to NobodyControl and stopped. The callback passed to it restores PlayerControl
 * and movement.
 */
using System;

public class MS_EXP : MgrScene
{
	public bool _IsFree;

	TrainMove _trainMove;

	static Action ip;

	void Start()
	{
		App.MgrTool.YieldMethod (3f, () => {
			if(_IsFree)
				return;
			
			if (!App.MgrUnlock.CheckUnlock (() => {
				SceneManage._instance.m_Train.GetComponent<TrainMove> ()._trainControl = TrainMove.TrainControl.PlayerControl;
				SceneManage._instance.m_Train.GetComponent<TrainMove> ().stopMove = false;
			}
			))
			{
				SceneManage._instance.m_Train.GetComponent<TrainMove> ()._trainControl = TrainMove.TrainControl.NobodyControl;
				SceneManage._instance.m_Train.GetComponent<TrainMove> ().stopMove = true;
			}
		});
	}
}
