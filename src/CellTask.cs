/*
 * Shows one mission row: its name, experience and diamond rewards, a progress bar, and a done
 * button once the task is complete. Completing it notifies the server, logs analytics, swaps the
 * task in local storage for its follow-up achievements, refreshes the task and anchor views, and
 * plays a reward effect.
 */
using UnityEngine;
using System.Collections;
using CocService;

public class CellTask : UIEventListener {
    public UILabel nameLab;
    public UILabel jdLab;
    public UILabel rewardMSLab;
    public UILabel expValLab;
    public UILabel expMSLab;
    public UILabel diaValLab;
    public UILabel btnGetLab;
    public UISlider jdBar;
    public GameObject btnHaveObj;
    public GameObject prefableExpRes;

    [HideInInspector]
    public StUserTask userTask;
    private Database.Achievement daEntity;
    
	/// <summary>
	/// A null userTask hides the row; the done button stays hidden unless isComplate returns true.
	/// </summary>
	public void initView () {
        btnGetLab.text = data.DTexts.getStrByTid (TextForKey.TID_BUTTON_DONE);
        btnHaveObj.SetActive(false);
        if(userTask!=null){
            daEntity = userTask.task();
            
            rewardMSLab.text = data.DTexts.getStrByTid (TextForKey.TID_MISSION_REWARD);
            nameLab.text = data.DTexts.getStrByTid(daEntity.TID);
            
            expMSLab.text = "exp";
            expValLab.text = daEntity.ExpReward+"";
            diaValLab.text = daEntity.DiamondReward+"";
            
            jdLab.text = userTask.rateStr();
            jdBar.sliderValue = userTask.rateFl();
            if(userTask.isComplate()){
                btnHaveObj.SetActive(true);
            }
        }else{
            gameObject.SetActive(false);
        }
	}

    private void clickCompleteBtn(){
        Net.Client().complateTask(userTask.taskId);
        
        //统计代码：完成了某个任务
        TaklingData.self.OnCompletedTask("任务id："+userTask.taskId+"已完成");
        
        // Fetched before removal, because the reward effect below still needs this task's amounts
        // after it is gone from storage.
        StUserTask preUserTask = StorageStruct.my.getStUserTaskByTkid(daEntity.ID);
        StorageStruct.my.removeOneTaskByTkid(daEntity.ID);

        System.Collections.ArrayList lst = data.DAchievements.getLstByIds(null,daEntity.ID,true);
        foreach(Database.Achievement da in lst){
            //统计代码：开始任务
            TaklingData.self.OnBeginTask(da.ID+"");
            
            
            StorageStruct.my.addNewTaskByTkid(da.ID);
        }
        UIPTask.self.refreshTaskView();
        UIPMyAnchor.self.initVisitSelfView();

        // The effect starts 100 units above the done button, at z -50.
        Vector3 lvc = btnHaveObj.transform.localPosition;
        lvc.y +=100f;
        lvc.z = -50f;
        UICResExpEffect.preInitView(gameObject,prefableExpRes,lvc,"Diamonds",preUserTask.task().DiamondReward,preUserTask.task().ExpReward);
    }

	
}
