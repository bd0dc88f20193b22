/*
 * Shows a player's name with a fixed join-game text; a click passes that player's id to the
 * callback given to intCellPlayerView, and does nothing if either is null.
 */
using UnityEngine;
using Database;
using CocService;
using Toolkit;

public class CellUserPlayer : UIEventListener {
    public UILabel playerNameLab;
    public UILabel msLab;

    private NUser _CSNUser;
    public CocService.NUser CSNUser {
        get {
            return _CSNUser;
        }
        set {
            _CSNUser = value;
        }
    }
    private CallbackWithParam cwp;
    /// <summary>
    /// A null player leaves both labels unchanged.
    /// </summary>
    public void intCellPlayerView(NUser o,CallbackWithParam p){
        CSNUser = o;
        cwp = p;
        if(CSNUser != null){
            playerNameLab.text = CSNUser.name;
            msLab.text = data.DTexts.getStrByTid(TextForKey.TID_jinruyouxi);
        }
    }

    void OnClick(){
        if(cwp != null && CSNUser != null){
            cwp(CSNUser.id);
        }
    }
}
