/*
 * Writes three coin counts into three labels in reverse order: (1, 2, 3) puts 3 in textCoin1 and 1
 * in textCoin3.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CoinsPanel : MonoBehaviour 
{
	public Text textCoin1;
	public Text textCoin2;
	public Text textCoin3;

	public void SetCoinsQuantity(int line1, int line2, int line3)
	{
		textCoin1.text = string.Empty + line3;
		textCoin2.text = string.Empty + line2;
		textCoin3.text = string.Empty + line1;
	}
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
