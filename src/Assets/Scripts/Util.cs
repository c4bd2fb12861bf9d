/*
 * Static helpers for loading a GUI texture, scaling by screen width, weighted random choice,
 * frame-rate ratio and optional file logging.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;

public static class Util
{
	//Resources経由で特定の画像をUnity側でセットしたZ位置に描画
	public static GameObject getImage(float z, string name){
		GUITexture guiTexture = new GUITexture();
		GameObject go = new GameObject();
		go.transform.position = new Vector3(0,0,z);
		go.transform.localScale = Vector3.zero;
		go.gameObject.AddComponent(guiTexture.GetType());
		go.guiTexture.texture = Resources.Load(name) as Texture2D;
		go.gameObject.guiTexture.pixelInset = new Rect(10000,10000,128,128);

		return go;
	}
	
	//解像度でレートを返す(480基準)
	public static float fixRate(){
		if(Screen.width > 480){
			return 1;
		}else{
			// Widths above 480 give 1, and narrower ones shrink in proportion, so 320 gives about
			// 0.667.
			return Screen.width / 480.0f;
		}
	}
	//ルーレット処理
	//引数範囲から1つ選択して、インデックスを返す[返る値は大きさ]
	public static int dice(int[] data){
		//数値チェック
		int num = 0;
		for(int j=0; j<data.Length; j++){
			num += data[j];
		}
		// Weights {1, 3, 6} total 10, so a draw of 0 picks index 0, 1 to 3 pick index 1, and 4 to
		// 9 pick index 2. With an empty or all-zero array the draw is 0, nothing matches, and -1
		// is returned.
		int chose = UnityEngine.Random.Range(0,num);
		num = 0;
		int answerIndex = -1;
		for(int j=0; j<data.Length; j++){
			num += data[j];
			if(chose < num){
				answerIndex = j;
				break;
			}
		}	
		return answerIndex;
	}

    public static float GetFrameRate(float delta)
    {
        float target = 1.0f / 60.0f; // 60FPSフレーム換算の大きさ
        // A delta of 1/30 second gives 2.0.
        return delta / target;
    }

	// debug用ロガー
	public static void logger(string line)
	{
		if(!Property.logging)
			return;
        Encoding utf16 = Encoding.GetEncoding("UTF-16");
        // Appends one UTF-16 line, opening and closing the file on each call.
        StreamWriter writer = new StreamWriter(Property.logfile, true, utf16);
		writer.WriteLine(line);
		writer.Close();
	}
}
