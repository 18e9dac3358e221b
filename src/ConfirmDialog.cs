/*
 * Sets the dialog's message, title and confirm label, each wrapped in black NGUI colour markup,
 * stores a callback and activates the dialog. A confirm click deactivates the dialog first and
 * then runs the callback with the clicked object.
 */
using UnityEngine;

public class ConfirmDialog : MonoBehaviour {
    UILabel msgLabel;
    GameObject confirmBtn;
    UIEventListener.VoidDelegate callBack;

    public void show(string msg, UIEventListener.VoidDelegate callBack) {
        this.callBack = callBack;
        transform.Find("msg").GetComponent<UILabel>().text =
            "[000000]" + msg + "[-]";
        transform.Find("bg/tbg/Label").GetComponent<UILabel>().text=
            "[000000]提示[-]";
        transform.Find("confirmBtn/val").GetComponent<UILabel>().text =
            "[b][000000]"+(SimpleFramework.AppConst.Lang==SimpleFramework.LanguageType.cn?"确定":"確定")+"[-][/b]";
        UIEventListener listener = transform.Find("confirmBtn").gameObject.GetComponent<UIEventListener>();
        // Assigning rather than adding the handler means repeated show calls leave only one
        // handler, and it runs the latest callBack.
        listener.onClick = onClickConfirmBtn;
        this.gameObject.SetActive(true);
    }

    public  void close() {
        this.gameObject.SetActive(false);
    }

    public void onClickConfirmBtn(GameObject obj) {
        // With no stored callback a click does nothing, so the dialog stays visible.
        if (callBack != null) {
            close();
            callBack(obj);
        }
    }

    public void OnDestroy() {
        msgLabel = null;
		confirmBtn = null;
		callBack = null;

    }
}
