using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the debug menu. It shows a label and runs the given action when its button is
/// pressed.
/// </summary>
public class debugFunctionViewObserver : MonoBehaviour {
    public Text refDescriptionText;//テキストを格納

    /// <summary>
    /// ボタンのオブジェのComponent()をキャッシュする(色のプロパティを変更する用)
    /// </summary>
    public Button refExecuteButton;

    /// <summary>
    /// Listeners are never removed, so a second Init on the same row runs the newest action twice
    /// per click.
    /// </summary>
    private Action Execute;

    /// <summary>
    /// 初期化処理,処理に委譲する
    /// </summary>
    /// <param name="aDescription"></param>
    /// <param name="aExecute"></param>
    public void Init(String aDescription, Action aExecute)
    {
        //メンバ変数に代入　ひもづけ
        Execute = aExecute;

        //説明文を作成
        refDescriptionText.text = aDescription;

        //リスナー登録
        refExecuteButton.onClick.AddListener(  OnCLick);
        
    }

    /// <summary>
    /// リスナー登録したときに呼び出す関数
    /// リスナー削除のできる引数なし関数にしておく
    /// </summary>
    public  void  OnCLick()
    {
      //どこからも参照できる
      Execute(); 
    }
}
