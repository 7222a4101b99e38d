/*
 * Picks a random name from a short list, logs it and removes it from the list. Because the list
 * starts empty, Start refills it with three names before picking.
 */
using System.Collections.Generic;
using UnityEngine;

public class NickGenerator : MonoBehaviour {

	private List<string> names = new List<string> ();

    

    void Start()
    {

        if (names.Count <1)
        {
            ListeYenile(); 
        }
        else
        {
            IsimSec();

        }
       
    }

    void IsimSec()
    {

        int deger = Random.Range(0, names.Count);
        Debug.Log("Secilen " + names[deger]);

        names.Remove(names[deger]);

    }



    void ListeYenile()
    {
       
            names.Add("Tom");
            names.Add("Emre");
            names.Add("Jack");
        IsimSec();
    }

}
