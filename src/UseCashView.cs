/*
 * Confirm window for spending cash. InitUseCashWindow points both buttons at a caller's object and
 * method names. SetCash shows the required amount and colors it red when the user does not have
 * enough. OnLock and OffLock disable and enable the use button. Open and Close keep
 * TownMainView.IsOpenMenu in step with whether the window is shown.
 */
using UnityEngine;

public class UseCashView : MonoBehaviour {
    
    public UILabel Label_Title;
    public UILabel Label_Cash;
    public UILabel Label_Desc;
    public UIImageButton Btn_UseCash;
    public UIButtonMessage Msg_UseCash;
    public UIButtonMessage Msg_Cancel;
    public ButtonObjectController _ButtonObjectController;

    public void Open()
    {
        gameObject.SetActive(true);
        TownMaster.Instance.TownMainView.IsOpenMenu = true;
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // Close works without a TownMaster; Open does not check for one.
        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.TownMainView.IsOpenMenu = false;
        }
    }

    public void InitUseCashWindow(string Title, string Desc, GameObject Target, string UseFuncName, string CancelFuncName)
    {
        Label_Title.text = Title;
        // "1" is shown until SetCash writes the real amount.
        Label_Cash.text = "1";
        Label_Desc.text = Desc;
        Msg_UseCash.target = Target;
        Msg_UseCash.functionName = UseFuncName;
        Msg_Cancel.target = Target;
        Msg_Cancel.functionName = CancelFuncName;
    }

    public void SetCash(int Amount)
    {
        // Outside the tutorial, an amount of zero or less hides the window, but the label and
        // color below are still updated. During the tutorial the window stays open at zero.
        if (GlobalData.Instance.IsTutorialPlaying == false && Amount <= 0)
        {
            //필요 캐쉬가 없으면 창을 닫는다
            TownMaster.Instance.TownMainView.IsOnUseCashWindow = false;
            gameObject.SetActive(false);
        }
        
        // Zero shows a table string instead of a number; a negative amount still goes through
        // NumberFormatConverter.
        if(Amount == 0)
        {
            Label_Cash.text = TableManager.GetETCString(350003024);
        }
        else
        {
            Label_Cash.text = TownMaster.Instance.NumberFormatConverter(Amount);
        }
        

        // For example, with 50 cash and an Amount of 80, the label turns red. Any amount at or
        // below the user's cash, zero included, gets the gold color.
        if (UserDataManager.Instance.GetCash() < Amount)
        {
            NotEnoughCash();
        }
        else
        {
            EnoughCash();
        }
    }

    public void SetDesc(string Desc)
    {
        Label_Desc.text = Desc;
    }

    public void OnLock(int Amount)
    {
        SetCash(Amount);
        // The price is updated before the button is disabled; OffLock re-enables the button and
        // leaves the price as it is.
        Btn_UseCash.isEnabled = false;
    }

    public void OffLock()
    {
        Btn_UseCash.isEnabled = true;
    }

    public void NotEnoughCash()
    {
        if (Label_Cash != null)
        {
            Label_Cash.color = Color.red;
        }
    }

    public void EnoughCash()
    {
        if (Label_Cash != null)
        {
            Label_Cash.color = new Color32(246, 191, 40, 255);
        }
    }
}
