/*
 * Shows a floating reward label that rises, plays a collect sound and cleans up when its tween
 * ends. showDrift colours and animates either one label or, for Diamonds_Exp, two labels side by
 * side; hideDrift, hooked to the tween's finish, returns a tombstone ancestor to its pool or sends
 * an obstacle ancestor onward, then destroys the drift object.
 */
using UnityEngine;

public class Drift : MonoBehaviour
{
	public enum Type 
	{
		Diamonds,//钻
		Gold,//金
		Elixir,//圣水
		Exp,//经验
		
		Diamonds_Exp,//钻+经验
	}
	public GameObject gem;
	public TweenPosition animation;
	public UILabel animationLabel;
	public UILabel gemLabel;
	public GameObject typeface;
	public UILabel typefaceLabel;
	
	public void showDrift(Type type , string num1 , string num2 = "")
	{
		if(type == Type.Diamonds_Exp)
		{
			NGUITools.SetActive(gem.gameObject , true);
			NGUITools.SetActive(typeface.gameObject , false);
			
			animation.to = new Vector3(50f , 100f , 0f);
			animation.Reset();
			animation.Play(true);
			
			// Only this label's tween calls hideDrift, so its finish ends the whole two-label
			// drift.
			TweenPosition typefaceAni = gemLabel.GetComponent<TweenPosition>();
			if(typefaceAni != null)
			{
				typefaceAni.to = new Vector3(-50f , 100f , 0f);
				typefaceAni.Reset();
				typefaceAni.Play(true);
				// Clearing and then assigning leaves hideDrift as the only finish handler.
				typefaceAni.onFinished = null;
				typefaceAni.onFinished = new UITweener.OnFinished(hideDrift);
			}
			
			gemLabel.text = num1;
			gemLabel.color = getColor(Type.Exp);
			playAudio(Type.Exp);
			
			animationLabel.text = num2;
			animationLabel.color = getColor(Type.Diamonds);
			playAudio(Type.Diamonds);
		}
		else
		{
			NGUITools.SetActive(typeface.gameObject , true);
			NGUITools.SetActive(gem.gameObject , false);
			
			typefaceLabel.color = getColor(type);
		
			// The sound is skipped when the object three parents up is a tombstone.
			STombStone tomb = transform.parent.parent.parent.GetComponent<STombStone>();//为墓碑禁止音乐  用他们两个来区别
			if (tomb == null)
			{
                playAudio(type);
			}
			
			TweenPosition typefaceAni = typefaceLabel.GetComponent<TweenPosition>();
			if(typefaceAni != null)
			{
				typefaceAni.from = new Vector3(0f , 50 , 0f);
				typefaceAni.to = new Vector3(0f , 120f , 0f);
				typefaceAni.Reset();
				typefaceAni.Play(true);
				typefaceAni.onFinished = null;
				typefaceAni.onFinished = new UITweener.OnFinished(hideDrift);
			}
			
			typefaceLabel.text = num1 + "";
		}
	}
	
	/// <summary>
	/// 飘字结束回调
	/// </summary>
	public void hideDrift(UITweener tween)
	{
		// Looks three parents up from the tweened label to find what the drift belongs to.
		STombStone tomb = tween.transform.parent.parent.parent.GetComponent<STombStone>();
		if (tomb != null)
		{
			NGUITools.SetActive(tomb.gameObject , false);
			SCfg.self.tombstonePool.returnObject(tomb);
		}
		else
		{
			SObstacle obj = tween.transform.parent.parent.parent.GetComponent<SObstacle>();
			if (obj != null)
			{
				// 搬障碍物回仓库
				if (GLVar.reservationUnits.Count > 0)
				{
					// With pending reservations, the obstacle is appointed only if this order
					// check passes; otherwise no call is made.
					if (UIDataUtil.isEnoughOrderNotReservartion())
					{
						obj.executiveAppointment(false);
					}
				}
				else
				{
					obj.goHome();
				}
			}
		}
		
		
		// Runs on every path, so the drift object is destroyed even when no owner is found.
		Destroy(gameObject);
	}
	
	public Color getColor(Type type)
	{
		switch (type) 
		{
			case Type.Diamonds :
				return Utl.newColor(65 , 228 , 1);
			
			case Type.Elixir :
				return Utl.newColor(42 , 208 , 255);
			
			case Type.Exp :
				return Utl.newColor(252 , 79 , 252);
				
			case Type.Gold :
				return Utl.newColor(255 , 229 , 14);
		}
		// Diamonds_Exp and any unlisted type fall through to white.
		return Color.white;
	}
	
	// 飘字音乐
	public void playAudio(Type type)
	{
        string nameType = string.Empty;
        switch (type)
        {
            case Type.Diamonds:
                nameType = "Collect Diamonds";
                break;
            case Type.Elixir:
                nameType = "Collect Elixir";
                break;
            case Type.Exp:
                nameType = "Boost Start";
                break;
            case Type.Gold:
                nameType = "Collect Gold";
                break;
        }
        // A sound plays only when an effect with the mapped name is found.
        Database.Effect dbeffect = data.DEffects.getByName(nameType);
        if (dbeffect != null)
        {
            FPublic.playSound2(dbeffect.Sound);
        }
	}
}
