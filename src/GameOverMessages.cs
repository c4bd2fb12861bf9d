/*
 * Picks a random game-over message for a stage, in the language index taken from
 * Property.LanguageIndex at initialisation.
 */
using UnityEngine;
using System.Collections;

public class GameOverMessages : EL_Singleton<GameOverMessages> {

	protected override void Initialize () {
		//0==日本語
		//1==英語
		stringID = Property.LanguageIndex;

	}
	
	private int stringID;
	
	public GameOverMessage[] Messages;

	public static string GetGameOverMessage(int stage){

		ArrayList numbers = new ArrayList();

		int counter=0;
		foreach(GameOverMessage mes in EL_Singleton<GameOverMessages>.GetInstance().Messages){
			//ステージ固定のメッセージの場合は、そのステージでだけ候補入り
            if (mes.IsFixed)
            {
                // Fixed messages match only their minStage. Otherwise a message matches when
                // minStage <= stage < maxStage, where a maxStage of 0 means no upper bound; e.g.
                // min 10, max 0 matches stage 12.
                if (mes.minStage == stage) numbers.Add(counter);
            }
			
			//指定ステージが何かの範囲に入っていれば候補入り
			else if(mes.maxStage > stage && mes.minStage <= stage){
				numbers.Add(counter);
			}
			
			//指定ステージが何かの範囲に入っていれば候補入り
			else if(mes.maxStage == 0 && mes.minStage <= stage){
				numbers.Add(counter);
			}
			
			//指定ステージが何かの範囲に入っていれば候補入り
			else if(mes.maxStage > stage && mes.minStage == 0){
				numbers.Add(counter);
			}
			counter++;
		}
		// With no candidate, message 0 is used.
		int index = numbers.Count > 0 ? (int)numbers[Random.Range(0, numbers.Count)] : 0;
		return EL_Singleton<GameOverMessages>.GetInstance().Messages[index].MessageItems[EL_Singleton<GameOverMessages>.GetInstance().stringID];
	}	
}
