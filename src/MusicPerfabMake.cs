/*
 * Loads clips from Resources/Piano and deals them, in load order, into seven allKey rows of 16, 8,
 * 15, 14, 7, 14 and 14 clips, then reorders five of those rows with reList.
 */
using UnityEngine;
using System.Collections;

public class MusicPerfabMake : MonoBehaviour {
	public static AudioClip[] pianoClips=new AudioClip[88];
	public static AudioClip[,] allKey=new AudioClip[7,16];
    IEnumerator ReadKeys()
	{
		// The table is static, so later instances skip reloading once it is filled.
		if(allKey[0,0]==null)
		{
			Debug.Log("MPM");
			pianoClips=Resources.LoadAll<AudioClip>("Piano");
			for(int k=0;k<16;k++)
			{
				allKey[0,k]=pianoClips[k];
			}
			reList(0,16);
			for(int k=0;k<8;k++)
			{
				allKey[1,k]=pianoClips[k+16];
			}
			for(int k=0;k<15;k++)
			{
				allKey[2,k]=pianoClips[k+16+8];
			}
			reList(2,15);
			for(int k=0;k<14;k++)
			{
				allKey[3,k]=pianoClips[k+16+8+15];
			}
			reList(3,14);
			for(int k=0;k<7;k++)
			{
				allKey[4,k]=pianoClips[k+16+8+15+14];
			}
			for(int k=0;k<14;k++)
			{
				allKey[5,k]=pianoClips[k+16+8+15+14+7];
			}
			reList(5,14);

			for(int k=0;k<14;k++)
			{
				allKey[6,k]=pianoClips[k+16+8+15+14+7+14];
			}
			reList(6,14);
		}
		yield return 0;
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(ReadKeys());
	}
	public void reList(int num,int length)
	{
		length-=1;

		AudioClip temp;
		int flag=0;
		for(int i=0;i<length;i++)
		{
			flag=0;
			while(flag<=length)
			{
				// Moves a three-character name right past a neighbour with a different name
				// length, so A1, A#1, B1 becomes A1, B1, A#1; flag 0 is skipped because index
				// length+1 lies outside the row.
				if(flag!=0&&allKey[num,length-flag].name.Length==3&&allKey[num,length-flag+1].name.Length!=3)
				{
					temp=allKey[num,length-flag];
					allKey[num,length-flag]=allKey[num,length-flag+1];
					allKey[num,length-flag+1]=temp;
					flag--;
				}
				flag++;
			}
		}
		
	}
}
