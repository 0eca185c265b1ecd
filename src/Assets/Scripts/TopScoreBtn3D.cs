/*
 * Opens the top-score board for its lapIndex on mouse-up, or on finger end outside the editor.
 * TopScoreRecord pairs a car name with a time, and TopScoreText3D holds the two text meshes of one
 * row.
 */
using UnityEngine;

public class TopScoreBtn3D : MonoBehaviour {
	public TopScore3D topScore3D;
	public int lapIndex;
	
	private void FingerEnd(FingerTouch evt)
	{	
		
		if(!Application.isEditor)
		showTopScoreBoard();
	}
	
	private void OnMouseUp() 
	{
		showTopScoreBoard();
	}
	
	private void showTopScoreBoard()
	{
		topScore3D.show(lapIndex);
	}
}

public class TopScoreRecord
{
	public string carName;
	public float time;
	
	public  TopScoreRecord(string carName, float time)
	{
		this.carName = carName;
		this.time = time;
	}
	
	public  TopScoreRecord()
	{
	}
}

public class TopScoreText3D :  MonoBehaviour {
	public  TextMesh carNameMesh;
	public  TextMesh timeMesh;
}
