/*
 * Sets the PromoIcon animator flag on start and then again every eight seconds.
 */
using UnityEngine;

public class PromoIcon : MonoBehaviour
{
  
    void Start()
    {
        PromoIconFunc();
    }

    void Update()
    {
        
    }
    public void PromoIconFunc()
    {
        gameObject.GetComponent<Animator>().SetBool("PromoIcon", true);

        Invoke("PromoIconFunc", 8f);
    }
}
