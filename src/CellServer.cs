/*
 * Shows one server as a list row. init stores the KocServer and the click callback, shows the
 * server's name and a state text looked up by ID, and tints the background by state. A click hands
 * the cell to the callback.
 */
using UnityEngine;

/**
 * server's column cell
 */ 
public class CellServer : UIEventListener {
    public UILabel labelName;
    public UILabel labelState;
    public UISprite backBgrond;

    /**
     * server data model instance.
     */ 
    public  KocServer server;

    private CallbackWithParam onClickCallback;

    /**
     * init cell
     */ 
    public void init(KocServer s,  CallbackWithParam onClick) {
        onClickCallback = onClick;
        server = s;
        labelName.text = s.name;
        labelState.text = data.DTexts.getStrByID(server.state);

        // State ID_1271 gives a grey tint and ID_1270 gives red. Any other state falls through to
        // green.
        switch (server.state) {
            //nouse
            case TextForMatID.ID_1271:
                backBgrond.color = Utl.newColor(116f, 116f, 116f);
                break;
                //Busy
            case TextForMatID.ID_1270:
                backBgrond.color = Color.red;
                break;
                //Good
            default:
                backBgrond.color = Color.green;
                break;
        }
	}

    void OnClick() {
        if (onClickCallback != null) {
            onClickCallback(this);
        }
    }
}
