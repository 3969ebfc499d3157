/*
 * Picks one of two costume sets at random and gives each DecoItem the sprite named by that set
 * plus its 1-based index. It then copies the same sprite id to the matching GameDeco, FixUFO2Deco
 * and EndingDeco entries, so those arrays all show the same set. Deco1 to Deco3 record which items
 * were collected; UFO_Move sets them and reads them when its scene starts. Start and InitDeco do
 * the same sprite and placement work, and InitDeco also clears the flags and reactivates each
 * item.
 */
using UnityEngine;

public class DecoManager : MonoSingleton<DecoManager> {

	public tk2dSprite[] DecoItem;
	public tk2dSprite[] GameDeco;
	public tk2dSprite[] FixUFO2Deco;
	public tk2dSprite[] EndingDeco;

	public bool Deco1;
	public bool Deco2;
	public bool Deco3;

	string[] DecoName = {"devil0", "angel0"};

	/// <summary>
	/// Sized for three items, so DecoItem can hold at most three, and the other sprite arrays need
	/// at least as many entries as DecoItem.
	/// </summary>
	public int [] DecoNum = new int[3];


	void Start()
	{
		int Select = Random.Range(0,2);
		for(int i = 0; i<DecoItem.Length; i++)
		{
			// For example, Select 1 and i 0 give the name "angel01".
			DecoItem[i].spriteId = DecoItem[i].GetSpriteIdByName(DecoName[Select]+(i+1));
			DecoNum[i] = DecoItem[i].spriteId;
			GameDeco[i].spriteId = DecoNum[i];
			FixUFO2Deco[i].spriteId = DecoNum[i];
			EndingDeco[i].spriteId = DecoNum[i];
		}

		for(int i = 0; i<DecoItem.Length; i++)
		{
			// The integer Random.Range excludes its maximum, so the offset is one of -15 to 14.
			DecoItem[i].transform.localPosition = DecoItem[i].transform.localPosition.sX(Random.Range(-15, 15));
			DecoItem[i].GetComponent<InterActionController>().InitPosition = DecoItem[i].transform.localPosition;
			// The move target is computed from the shifted position, so it must come after the
			// line that shifts it.
			DecoItem[i].GetComponent<MoveActionScript>().vMoveTargetPosition = DecoItem[i].transform.localPosition.pY(2f);
		}
	}

	public void InitDeco()
	{
		Deco1 = false;
		Deco2 = false;
		Deco3 = false;
		// A new draw on each call, so a restart may switch the costume set.
		int Select = Random.Range(0,2);
		for(int i = 0; i<DecoItem.Length; i++)
		{
			DecoItem[i].gameObject.SetActive(true);
			DecoItem[i].spriteId = DecoItem[i].GetSpriteIdByName(DecoName[Select]+(i+1));
			DecoNum[i] = DecoItem[i].spriteId;
			GameDeco[i].spriteId = DecoNum[i];
			FixUFO2Deco[i].spriteId = DecoNum[i];
			EndingDeco[i].spriteId = DecoNum[i];
		}

		for(int i = 0; i<DecoItem.Length; i++)
		{
			DecoItem[i].transform.localPosition = DecoItem[i].transform.localPosition.sX(Random.Range(-15, 15));
			DecoItem[i].GetComponent<InterActionController>().InitPosition = DecoItem[i].transform.localPosition;
			DecoItem[i].GetComponent<MoveActionScript>().vMoveTargetPosition = DecoItem[i].transform.localPosition.pY(2f);
		}
	}
}
