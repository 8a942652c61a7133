/*
 * Wraps the Android progress dialog in a counter, so repeated Show calls open only one dialog and
 * Hide closes it.
 */
using UnityEngine;

public static class ActivitySpinner {

    private static int count = 0;
    public static bool busy {
        get { return count > 0;}
    }
	public static void Show(string message){
        if (count == 0){
    		EtceteraAndroid.showProgressDialog(string.Empty, message);
            count ++;
        }
    }

	public static void Hide(){
        while (count > 0){
            EtceteraAndroid.hideProgressDialog();
            count--;
        }
	}
}
