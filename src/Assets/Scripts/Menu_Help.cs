/*
 * Help menu that loads its localized images and six help item prefabs when opened, and frees them
 * when closed. Open reactivates the whole hierarchy, fills the scroll list through
 * LoadLocalizedResource and scrolls back to the first item. Close calls ReleaseLocalizedResource
 * before the base close, which empties the list, drops every reference and asks Unity to unload
 * unreferenced assets. The two textures come from Property path arrays indexed by the current
 * language.
 */
using UnityEngine;

public class Menu_Help : Menu
{
	//T 最大6つのヘルプ描画オブジェクト
	public UIScrollList HelpScrollList;
	
	// T リソースファイルから持ってきた変数
	//
	// T Help各項目のマテリアル情報（各Help番号.prefabに埋めこまれている）
    private GameObject[] HelpItemPrefab = new GameObject[6];
	// T T HelpItemPrefab.Length と同等
	private int HelpItemLength = 6;
	// T HelpのMaterial情報(外部出力されているモノ。）
	// T 各Help番号.prefabのMaterialと同一内容
	public Material HelpMaterial;
	public Texture2D HelpTexture;
	public Material HelpMaterial2;
	public Texture2D HelpTexture2;

    public override void Open(GameObject iResumeObject, bool iIsAnimation)
    {
        base.Open(iResumeObject, iIsAnimation);

        // Open activates the hierarchy whatever DisableOnClose is set to.
        gameObject.SetActiveRecursively(true);

		// 言語リソース読み込み
		LoadLocalizedResource();

        // Without this, a reopened list could keep the scroll position it had before.
        HelpScrollList.ScrollToItem(0, 0);
    }

    public override void Close(bool iIsAnimation)
    {
		// 言語リソースを解放
		ReleaseLocalizedResource();

        base.Close(iIsAnimation);
    }

    protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
    {
        if (base.OnMenuButtonPressed(iButton))
        {
            return true;
        }
		
        bool Result = false;

        switch (iButton.name)
        {

        }
        // The switch has no cases, so only the inherited "Close" button is handled here.
        return Result;
    }
		
	/// <summary>
	/// Loads the localized resource.
	/// </summary>
	private void LoadLocalizedResource(){
		// The path arrays need an entry for the current LanguageIndex. The loaded texture is
		// written into the shared material.
		HelpTexture   = (Texture2D)Resources.Load(Property.localizedHelp01TexturePath[Property.LanguageIndex], typeof(Texture2D));
		HelpMaterial.mainTexture = HelpTexture;
		
		HelpTexture2   = (Texture2D)Resources.Load(Property.localizedHelp02TexturePath[Property.LanguageIndex], typeof(Texture2D));
		HelpMaterial2.mainTexture = HelpTexture2;
		
		// 6つのヘルプ画像読み込み
		// Resources/Helps/Help01
		// Resources/Helps/Help02
		// Resources/Helps/Help03 …
		// T Help1～6までのPrefabをキャッシュ領域に格納する。
        for (int i = 0; i < HelpItemLength; i++)
        {
            // The name is "Helps/Help0" plus i+1, so i from 0 to 5 loads Help01 to Help06.
            HelpItemPrefab[i] = (GameObject)Resources.Load("Helps/Help0" + (i + 1).ToString(), typeof(GameObject));
			// T キャッシュ領域に格納したHelpxxの情報を表示する。
            HelpScrollList.AddItem((GameObject)Instantiate(HelpItemPrefab[i]));
        }		
	}
	
	/// <summary>
	/// Releases the localized resource.
	/// </summary>
	private void ReleaseLocalizedResource(){

		// Empty the list first, so the instantiated help items stop referencing the prefabs and
		// textures.
		HelpScrollList.ClearList(true);
		
		for(int i=0; i<HelpItemLength; i++){
			HelpItemPrefab[i] = null;
		}
		
		// Clearing both the material slot and the field is needed; if either kept a reference,
		// UnloadUnusedAssets could not free that texture.
		HelpMaterial.mainTexture = null;
		HelpTexture = null;
		HelpMaterial2.mainTexture = null;
		HelpTexture2 = null;
		// T 未使用領域（参照されていないアセット)を開放する
		// T Resources/Helpsのアセットはここで、参照が外れている。
		Resources.UnloadUnusedAssets();
	}

}
