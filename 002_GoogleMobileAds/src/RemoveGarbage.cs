/*
 * Allocates 1024 one-kilobyte byte arrays, about 1 MB, drops them and forces a full garbage
 * collection.
 */
using UnityEngine;

public class RemoveGarbage : MonoBehaviour {

    public static void removeGarbage () {
        object[] mem = new object[1024];
        
        for (int i = 0; i < 1024; i++) {
            mem[i] = new byte[1024 * 1]; // 1 kb;
        } mem = null;
        
        System.GC.Collect();
    }

} 
