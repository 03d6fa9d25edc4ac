/*
 * Builds a scene object that holds up to ten rank rows made from a list of dictionaries with
 * string fields, placing each row 0.3 units below the one before; equal times share a rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class HighScores : MonoBehaviour {
    public static GameObject CreateList(int rank, IList times, long from) {
        GameObject go = new GameObject("HighScores");

        long userRank = from;
        float lastTime = -2989;
        for (int i = 0; i < times.Count && i < 10; ++i) {
            IDictionary entry = (IDictionary) times[i];
            string name = string.IsNullOrEmpty((string) entry["name"]) ? "Anonymous" : ((string) entry["name"]);
            // Parsing with the invariant culture keeps a dot decimal separator working on any
            // device locale.
            float time = float.Parse((string) entry["time"], CultureInfo.InvariantCulture);
            int platform = int.Parse((string) entry["platform"]);
            // Tied times reuse the rank of the first entry in the tie: with from 1 and times 5, 5,
            // 7, the ranks shown are 1, 1, 3.
            GameObject obj = CreateHighScoreEntry((time != lastTime) ? from + i : userRank, name, time, platform);
            obj.transform.parent = go.transform;
            obj.transform.localPosition = new Vector3(0, -i * 0.3f, 0);
            if (time != lastTime) {
                userRank = from + i;
            }
            lastTime = time;
        }

        return go;
    }



    public static GameObject CreateHighScoreEntry(long rank, string name, float time, int platform) {
        GameObject prefab = (GameObject) Instantiate(Resources.Load<GameObject>("Prefabs/RankEntry"));
        prefab.transform.FindChild("No").GetComponent<tk2dTextMesh>().text = string.Format("{0}.", rank);
        prefab.transform.FindChild("Name").GetComponent<tk2dTextMesh>().text = name;
        prefab.transform.FindChild("Time").GetComponent<tk2dTextMesh>().text = Utils.TimeToString(time);
        // A platform value of 2 loads the Apple icon, and every other value loads the Android one.
        prefab.transform.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(
            "Textures/Icon" + (platform == 2 ? "Apple" : "Android"));
        return prefab;
    }
}
