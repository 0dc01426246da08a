/*
 * Spawns pickups and obstacles in geometric patterns ahead of the player. Each public Generate
 * method computes positions and hands each one to PlacePowerUp, which clones the matching prefab,
 * turns it toward the camera and parents it under powerParent. In those positions x starts at
 * EnvironmentManager.spawnDistance and steps by spacer per row, z is the lateral offset, and y
 * stays at this object's height.
 */
using UnityEngine;

public class SequenceGenerator : MonoBehaviour {

	public Transform powerParent;
	public GameObject coinObj, bollardObj, standardObj;
	public float spacer = 1f;
	private GameObject powerObj;

	/// <summary>
	/// "cone" reuses standardObj after setting its sprite. A name not listed here keeps the prefab
	/// chosen by the previous call.
	/// </summary>
	void PlacePowerUp (Vector3 pos, string itemName) {
		switch (itemName) {
			case "coin": powerObj = coinObj; break;
			case "bollard": powerObj = bollardObj; break;
			case "cone": powerObj = standardObj; standardObj.GetComponent<tk2dSprite>().SetSprite("cone"); break;
		}
		GameObject tempObj = (GameObject)Instantiate(powerObj, pos, Quaternion.Euler(0, 0, 0));
		// Removes the "(Clone)" suffix Unity appends, so the instance carries the prefab's name.
		tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
		tempObj.transform.LookAt(Camera.main.transform.position);
		tempObj.transform.parent = powerParent;
	}
	/// <summary>
	/// Row i sits longGap times i further out, and its left edge shifts by 4 times difficulty times
	/// sin(2i), so rows weave side to side. With difficulty 1, row 1 shifts by about 3.64.
	/// </summary>
	public void GenerateSlalom (int length, float left, float longGap, float acrossGap) {
		for (int i = 0; i < length; i++) {
			float ld = left + (4f * HudManager.difficulty * Mathf.Sin(i*2));
			GenerateTriplet("bollard", ld, longGap * i, acrossGap);
		}
	}
	/// <summary>
	/// Places the item, then a coin, then the item again across one row, each one gap further from
	/// left. A left of 3 with a gap of 1.5 gives z values of 3, 1.5 and 0. The middle slot is
	/// always a coin, whatever itemName is.
	/// </summary>
	public void GenerateTriplet (string itemName, float left, float setBack, float gap) {
		PlacePowerUp(new Vector3(EnvironmentManager.spawnDistance + setBack, this.gameObject.transform.position.y, left), itemName);
		PlacePowerUp(new Vector3(EnvironmentManager.spawnDistance + setBack, this.gameObject.transform.position.y, left - gap), "coin");
		PlacePowerUp(new Vector3(EnvironmentManager.spawnDistance + setBack, this.gameObject.transform.position.y, left - (2f * gap)), itemName);
	}
	/// <summary>
	/// Places depth + 1 items one spacer apart, each with a lateral offset of mag times sin(i +
	/// offset), where i is in radians.
	/// </summary>
	public void GenerateSine (string itemName, float left, int depth, float mag, float offset) {
		for (int i = 0; i < depth + 1; i++) {
			Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + (i * spacer), this.gameObject.transform.position.y, left + (Mathf.Sin(i + offset) * mag));
			PlacePowerUp(tempVec, itemName);
		}
	}
	public void GenerateCosine (string itemName, float left, int depth, float mag, float offset) {
		for (int i = 0; i < depth + 1; i++) {
			Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + (i * spacer), this.gameObject.transform.position.y, left + (Mathf.Cos(i + offset) * mag));
			PlacePowerUp(tempVec, itemName);
		}
	}
	/// <summary>
	/// The lateral offset is |i mod mag - splitpoint|. With mag 4 and splitpoint 2, i from 0 to 4
	/// gives offsets of 2, 1, 0, 1, 2.
	/// </summary>
	public void GenerateTriangleWave (string itemName, float left, int depth, float mag, float splitpoint) {
		for (int i = 0; i < depth + 1; i++) {
			Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + (i * spacer), this.gameObject.transform.position.y, left + Mathf.Abs((i%mag)-splitpoint));
			PlacePowerUp(tempVec, itemName);
		}
	}
	/// <summary>
	/// horizontal scales the forward step, so 0 puts every item at the same x. Each later item
	/// moves slant lower in z.
	/// </summary>
	public void GenerateLine (string itemName, float boxLeft, int boxDepth, float slant, int horizontal) {
		for (int i = 0; i < boxDepth; i++) {
			Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + i * spacer * horizontal, this.gameObject.transform.position.y, boxLeft - i * slant);
			PlacePowerUp(tempVec, itemName);
		}
	}
	public void GenerateBox (string itemName, float boxLeft, int boxWidth, int boxDepth) {
		for (int i = 0; i < boxWidth; i++) {
			for (int j = 0; j < boxDepth; j++) {
				Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + j * spacer, this.gameObject.transform.position.y, boxLeft + i * spacer);
				PlacePowerUp(tempVec, itemName);
			}
		}
	}
	/// <summary>
	/// Rows start triWidth wide and lose one item each step, each row shifted a quarter spacer
	/// lower in z. A width of 3 with a depth of 5 gives rows of 3, 2 and 1, then an empty row, then
	/// a return.
	/// </summary>
	public void GenerateTriangle (string itemName, float triLeft, int triWidth, int triDepth) { // asssumes triWidth is odd number
		int currWidth = (int)triWidth + 1;
		for (int j = 0; j < triDepth; j++) {
			for (int i = 1; i < currWidth; i++) {
				float pos = triLeft - i * spacer - j * (spacer / 4);
				Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + j * spacer, this.gameObject.transform.position.y, pos);
				PlacePowerUp(tempVec, itemName);
			}
			if (currWidth - 1 != 0) {
				currWidth--;
			} 
			else {
				return;
			}
		}
	}
	/// <summary>
	/// Rows grow from 1 to triWidth items, each shifted a quarter spacer higher in z. It stops
	/// after the triWidth row or after triDepth rows, whichever comes first.
	/// </summary>
	public void GenerateInvertedTriangle (string itemName, float triLeft, int triWidth, int triDepth) { // asssumes triWidth is odd number
		int currWidth = 1;
		for (int j = 0; j < triDepth; j++) {
			for (int i = 1; i <= currWidth; i++) {
				float pos = triLeft - i * spacer + j * (spacer / 4);
				Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + j * spacer, this.gameObject.transform.position.y, pos);
				PlacePowerUp(tempVec, itemName);
			}
			if (currWidth + 1 <= triWidth) {
				currWidth++;
			}
			else {
				return;
			}
		}
	}
	/// <summary>
	/// The first half grows like the inverted triangle and records diamondMid, one spacer past its
	/// last row. The second half starts there, shrinking from triWidth, with each row shifted half
	/// a spacer lower. With triWidth 3 and enough depth, the rows are 1, 2, 3, 3, 2, 1.
	/// </summary>
	public void GenerateDiamond (string itemName, float triLeft, int triWidth, int triDepth) { // asssumes triWidth is odd number
		int currWidth = 1;
		float diamondMid = 0;
		for (int j = 0; j < triDepth; j++) {
			for (int i = 1; i <= currWidth; i++) {
				float pos = triLeft - i * spacer + j * (spacer / 4);
				Vector3 tempVec = new Vector3(EnvironmentManager.spawnDistance + j * spacer, this.gameObject.transform.position.y, pos);
				PlacePowerUp(tempVec, itemName);
			}
			diamondMid = EnvironmentManager.spawnDistance + j*spacer + spacer;
			if (currWidth + 1 <= triWidth) {
				currWidth++;
			}
			else {
				break;
			}
		}
		currWidth = (int)triWidth + 1;
		for (int j = 0; j < triDepth; j++) {
			for (int i = 1; i < currWidth; i++) {
				float pos = triLeft - i * spacer - j * (spacer / 2) + spacer/2;
				Vector3 tempVec = new Vector3(diamondMid + j * spacer, this.gameObject.transform.position.y, pos);
				PlacePowerUp(tempVec, itemName);
			}
			if (currWidth - 1 != 0) {
				currWidth--;
			} 
			else {
				return;
			}
		}
	}
}
