/*
 * Static hub of shared game state and utilities. References such as the data container, shooter
 * and cameras sit in static fields with paired accessors and stay null until set. Grenade counts
 * and the last-played time persist in PlayerPrefs, with counts encoded so a missing key reads as 3
 * and an explicit zero survives. Other methods round-trip objects through Base64 binary
 * serialization, parse time strings against fallback patterns, pool GameObjects by active flag,
 * and match component methods by signature via reflection.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using System.Runtime.Serialization.Formatters.Binary;

public static class Helpers {

    /// <summary>
    /// Shared by the whole game; InAPP.Awake loads it from Resources only while it is still null.
    /// </summary>
    private static DataContainer dataContainer;

    public static DataContainer DataCont
    {
        get { return dataContainer; }
        set { dataContainer = value; }
    }
    /*
* Set of helper methods
* */
#region Math calculation

    private static readonly System.Random random = new System.Random();

    /// <summary>
    /// The upper bound is exclusive: RandomNumber(1, 4) yields 1, 2 or 3, and min greater than max
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static int RandomNumber(int min, int max) {
        return random.Next(min, max);
    }

    /// <summary>
    /// Scales NextDouble, which lies in [0, 1), onto the range: with min 2, max 6 and a draw of 0.5
    /// the result is 2 + 0.5 * 4 = 4.
    /// </summary>
    public static float RandomNumber(float min, float max) {
        return (float)(min + random.NextDouble() * (max - min));
    }
    #endregion

    static string networkViewId;

   
  
    public static string NetViewID
    {
        get { return networkViewId; }
        set
        {
            networkViewId = value;
        }
    }
    static GameObject shooter;

    public static void SetShooter(GameObject avatar){

        shooter = avatar;
    }

    /// <summary>
    /// Maps an item name to its PlayerPrefs key: "Frag_Grenade" is stored under "FragGrenade" so
    /// GetFragGrenade finds it, and any unmatched name writes nothing.
    /// </summary>
    public static void SetBomb(string name, int count){

        // PlayerPrefs.GetInt returns 0 for a missing key, which the getters turn into the default
        // 3, so an explicit zero is stored as -1 to tell "used up" apart from "never set".
        if(count == 0)
            count = -1;
        switch (name) {
            case "Flashbang":
                PlayerPrefs.SetInt("Flashbang", count);
                break;
            case "SmokeGrenade":
                PlayerPrefs.SetInt("SmokeGrenade", count);
                break;
            case "Frag_Grenade":
                PlayerPrefs.SetInt("FragGrenade", count);
                break;

        }
    }

    public static void SetFlashbang(int count){
        if(count == 0)
            count = -1;
        PlayerPrefs.SetInt("Flashbang", count);
    }

    public static void SetSmokeGrenade(int count){

        if(count == 0)
            count = -1;
        PlayerPrefs.SetInt("SmokeGrenade", count);
    }

    public static void SetFragGrenade(int count){

        if(count == 0)
            count = -1;
        PlayerPrefs.SetInt("FragGrenade", count);
    }


    public static int GetFlashbang(){
        // A missing key reads 0 and becomes the default 3, a stored -1 becomes 0, and anything
        // else passes through: after SetFlashbang(0) this returns 0, and on a fresh install it
        // returns 3.
        int result = PlayerPrefs.GetInt("Flashbang");
        if(result == 0)
            result = 3;
        if(result == -1)
            result = 0;
        return result;
    }

    public static int GetSmokeGrenade(){
        int result = PlayerPrefs.GetInt("SmokeGrenade");
        if(result == 0)
            result = 3;
        if(result == -1)
            result = 0;
        return result;
    }

    public static int GetFragGrenade(){   
        int result = PlayerPrefs.GetInt("FragGrenade");
        if(result == 0)
            result = 3;
        if(result == -1)
            result = 0;
        return result;
    }

    public static GameObject GetShooter(){

        return shooter;
    }

    static GameObject mainCameraGO;
    public static void SetMainCameraGO(GameObject cameraGO){

        mainCameraGO = cameraGO;
    }


    public static GameObject GetMainCameraGO(){
        
        return mainCameraGO;
    }

    static Camera mainCamera;
    public static void SetMainCamera(Camera main){
        
        mainCamera = main;
    }


    public static Camera GetMainCamera(){
        
        return mainCamera;
    }




    /// <summary>
    /// Saved in the current culture's default format, which CheckDateTime parses back with
    /// Convert.ToDateTime under the same culture.
    /// </summary>
    public static void SetDateTime(){
        PlayerPrefs.SetString("lastPlayedDateTime", DateTime.Now.ToString());
    }

    /// <summary>
    /// Pays the daily prize when the stored stamp falls on another calendar day and returns 0 on
    /// first run. The stamp is rewritten on every call, so a second call the same day returns 0;
    /// stored 23:59 yesterday with now 00:01 gives the prize.
    /// </summary>
    public static int CheckDateTime(){
        int result = 0;
        DateTime newDate = DateTime.Now ;
        string getTime = PlayerPrefs.GetString("lastPlayedDateTime");
        if(getTime != string.Empty){
            DateTime oldDate = Convert.ToDateTime(getTime);
            if(oldDate.Date != newDate.Date){
                result = Constants.DAILY_PLAYER_PRIZE;
            }

        }
        SetDateTime();
        return result;
    }

    public static T CloneObject<T>(T other)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, other);
            // Serialize leaves the stream at its end, so the position is rewound before reading,
            // or Deserialize would find no data.
            ms.Position = 0;

            return (T)formatter.Deserialize(ms);
        }
    }

    /// <summary>
    /// Base64 lets the binary bytes fit in a PlayerPrefs string; SerializeBinaryDataToPrefs
    /// performs the same steps under the same key.
    /// </summary>
    public static void SerializeBinaryData<T>(object item, string playerPrefsName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, item); // Write Data to Memory
        string _serializedItem = Convert.ToBase64String(ms.ToArray());     // convert data to string
        PlayerPrefs.SetString(playerPrefsName, _serializedItem);
    }

    /// <summary>
    /// Leaves mObj untouched when the key is missing or holds an empty string, so a default passed
    /// in comes back unchanged; otherwise the cast throws InvalidCastException if the stored object
    /// is not a T.
    /// </summary>
    public static void DeserializeBinaryData<T>(ref T mObj, string fromPlayerPrefs)
    {
        string _serializedItem = string.Empty;

        if (PlayerPrefs.HasKey(fromPlayerPrefs))
        {
            _serializedItem = PlayerPrefs.GetString(fromPlayerPrefs);
        }

        if (_serializedItem == string.Empty)
        {
            return;
        }

        MemoryStream ms = new MemoryStream(Convert.FromBase64String(_serializedItem));
        BinaryFormatter bf = new BinaryFormatter();
        mObj = (T)bf.Deserialize(ms);
    }

    public static void SerializeBinaryDataToPrefs<T>(object item, string playerPrefsName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, item); // Write Data to Memory
        string _serializedItem = Convert.ToBase64String(ms.ToArray());     // convert data to string
        PlayerPrefs.SetString(playerPrefsName, _serializedItem);
    }

    public static void DeserializeBinaryDataFromPrefs<T>(ref T mObj, string fromPlayerPrefs)
    {
        string _serializedItem = string.Empty;

        if (PlayerPrefs.HasKey(fromPlayerPrefs))
        {
            _serializedItem = PlayerPrefs.GetString(fromPlayerPrefs);
        }

        if (_serializedItem == string.Empty)
        {
            return;
        }

        MemoryStream ms = new MemoryStream(Convert.FromBase64String(_serializedItem));
        BinaryFormatter bf = new BinaryFormatter();
        mObj = (T)bf.Deserialize(ms);
    }

    public static string SerializeBinaryDataToString<T>(object item)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, item); // Write Data to Memory
        string _serializedItem = Convert.ToBase64String(ms.ToArray());     // convert data to string

        return _serializedItem;
    }

    public static T DeserializeBinaryDataFromString<T>(string serializedObject)
    {
        MemoryStream ms = new MemoryStream(Convert.FromBase64String(serializedObject));
        BinaryFormatter bf = new BinaryFormatter();

        return (T)bf.Deserialize(ms);
    }

    /// <summary>
    /// Falls back to the current local time when the input is rejected or no pattern fits, so the
    /// caller always gets a value and failures are only logged.
    /// </summary>
    public static DateTime GetTimeFromString(string response){


        DateTime result = DateTime.Now;

        // This text is how DateTime.MinValue prints in a US-style culture, and it is treated as no
        // time given.
        if(response == "1/1/0001 12:00:00 AM"){
            Debug.LogError("pogresno vreme");

        }else{
            // Patterns are tried in order and the first that parses wins; with a null provider the
            // current culture supplies the date separator and AM/PM markers. A 24-hour string
            // whose first two fields both fit as day or month is read day-first, because dd/MM is
            // tried before MM/dd; if the second field exceeds 12, the day-first pattern fails and
            // MM/dd takes it. The M/d patterns catch single-digit months and days.
            try{

                result = DateTime.ParseExact(response, "MM/dd/yyyy h:mm:ss tt",null);
            }catch(System.Exception){
                try{

                    result = DateTime.ParseExact(response, "dd/MM/yyyy HH:mm:ss",null);
                }catch(System.Exception){
                    try{
                        result = DateTime.ParseExact(response, "MM/dd/yyyy HH:mm:ss",null);
                    }catch(System.Exception){

                        try{
                            result = DateTime.ParseExact(response, "M/dd/yyyy HH:mm:ss",null);
                        }catch(System.Exception){
                            try{
                                result = DateTime.ParseExact(response, "M/d/yyyy HH:mm:ss",null);
                            }catch(System.Exception){

                                try{
                                    result = DateTime.ParseExact(response, "M/d/yyyy h:mm:ss tt",null);

                                }catch(System.Exception){
                                    Debug.LogError("ne radi   .");
                                }
                            }
                        }

                    }
                }
            }
        }
        return result;
    }


    #region Pooling Objects

    /// <summary>
    /// Rebuilds a pool by destroying the old objects and assigning a new list of count inactive
    /// instances under objectParent, which is why the list is passed by ref. Unity defers Destroy
    /// to the end of the frame, so the old objects linger until then.
    /// </summary>
    public static void Pool(GameObject prefab, Transform objectParent, ref  List<GameObject> toList, int count = 10) {
        if (toList.Count > 0) {
            for (int o = (toList.Count - 1); o >= 0; --o) {
                GameObject.Destroy(toList[o]);
            }
        }
        toList = new List<GameObject>();
        for (int i = 0; i < count; i++) {
            GameObject newGo = GameObject.Instantiate(prefab);
            newGo.transform.parent = objectParent;
            // Any non-positive axis resets the whole scale, so (2, 0, 2) becomes (1, 1, 1) rather
            // than (2, 1, 2).
            if (newGo.transform.localScale.x <= 0 || newGo.transform.localScale.y <= 0 || newGo.transform.localScale.z <= 0) {
                newGo.transform.localScale = Vector3.one;
            }
            newGo.SetActive(false);
            toList.Add(newGo);
        }
    }

    /// <summary>
    /// Gets a free, inactive, GameObject from the pool, if it has any. If not, it creates one, fills the pool with it.
    /// </summary>
    /// <returns>Prefab of the GameObject from the pool.</returns>
    /// <param name="fromList">Pool list.</param>
    public static GameObject GetFromPool(GameObject prefab, Transform objectParent, ref List<GameObject> fromList) {
        GameObject resultGO = null;
        // Takes the first object whose own active flag is off; activeSelf ignores parents, so an
        // active object under an inactive parent still counts as in use.
        for (int i = 0; i < fromList.Count; i++) {
            if (!fromList[i].activeSelf) {
                resultGO = fromList[i];
                break;
            }
        }
        // When every object is in use the pool grows by one and never shrinks here; callers hand
        // an object back simply by deactivating it, as ClearPool does for all of them.
        if (resultGO == null) {
            GameObject newGo = GameObject.Instantiate(prefab);
            newGo.transform.parent = objectParent;
            if (newGo.transform.localScale.x <= 0 || newGo.transform.localScale.y <= 0 || newGo.transform.localScale.z <= 0) {
                newGo.transform.localScale = Vector3.one;
            }
            newGo.SetActive(false);
            fromList.Add(newGo);
            resultGO = newGo;
        }
        resultGO.SetActive(true);
        return resultGO;
    }


    public static void ClearPool(List<GameObject> poolList) {
        for (int e = 0; e < poolList.Count; e++) {
            poolList[e].SetActive(false);
        }
    }
    #endregion
    #region Method Get Extension

    /// <summary>
    /// Gets the methods from MonoBehaviour instance.
    /// </summary>
    /// <returns>The methods.</returns>
    /// <param name="mb">MonoBehaviour.</param>
    /// <param name="returnType">return type of the method</param>
    /// <param name="paramTypes">parameters type</param>
    /// <param name="flags">Binding flags</param>
    public static List<MethodInfo> GetMethods(this UnityEngine.MonoBehaviour mb, System.Type returnType, System.Type[] paramTypes, BindingFlags flags) {
        // Keeps methods with exactly the given return type, then filters by parameters: null
        // paramTypes selects parameterless methods, otherwise the types must match in count and
        // order. For example, typeof(void) with { typeof(int) } matches void F(int) but not void
        // F(long) or void F(int, int).
        return mb.GetType().GetMethods(flags).Where(m => m.ReturnType == returnType)
            .Select(m => new { m, Params = m.GetParameters() })
            .Where(x => paramTypes == null ? (x.Params.Length == 0)
            : (x.Params.Length == paramTypes.Length
            && x.Params.Select(p => p.ParameterType).ToArray().IsEqualTo(paramTypes)))
            .Select(x => x.m).ToList();
    }

    /// <summary>
    /// Gets the methods from GameObject instance.
    /// </summary>
    /// <returns>The methods.</returns>
    /// <param name="go">GameObject</param>
    /// <param name="returnType">return type of method</param>
    /// <param name="paramTypes">parameters type</param>
    /// <param name="flags">Binding flags</param>
    public static List<MethodInfo> GetMethods(this UnityEngine.GameObject go, System.Type returnType, System.Type[] paramTypes, BindingFlags flags) {
        MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();
        List<MethodInfo> mis = new List<MethodInfo>();

        foreach (MonoBehaviour mb in mbs) {
            mis.AddRange(GetMethods(mb, returnType, paramTypes, flags));
        }
        return mis;
    }

    /// <summary>
    /// Determines whether list is equal to other specified other list.
    /// </summary>
    /// <returns>true, if classes are equal, false otherwise</returns>
    /// <param name="list">List.</param>
    /// <param name="other">Other list.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static bool IsEqualTo<T>(this IList<T> list, IList<T> other) {
        // Compares elements with Equals in index order, so { int, string } and { string, int }
        // differ; lists of unequal length return false before any element is compared.
        if (list.Count != other.Count) {
            return false;
        }
        for (int i = 0, e = list.Count; i < e; ++i) {
            if (!(list[i].Equals(other[i]))) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Gets method differency between basic MonoBehaviour and comparison list of methods.
    /// </summary>
    /// <returns>Methods that are not in basicMono list.</returns>
    /// <param name="basicMono">Basic MonoBehaviour.</param>
    /// <param name="comparisonList">Comparison list.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static MethodInfo[] DifferentMethods<T>(this List<MethodInfo> basicMono, List<MethodInfo> comparisonList) {
        // Keeps the comparisonList entries whose name appears nowhere in basicMono. Matching is by
        // name only, so any overload sharing a name counts as present, and the order and
        // duplicates of comparisonList are preserved.
        List<MethodInfo> result = new List<MethodInfo>();
        for (int e = 0, i = comparisonList.Count; e < i; ++e) {
            MethodInfo getEqual = basicMono.FirstOrDefault(g => g.Name == comparisonList[e].Name);
            if (getEqual == null) {
                result.Add(comparisonList[e]);
            }
        }
        MethodInfo[] differentMethods = new MethodInfo[result.Count];
        for (int h = 0; h < result.Count; h++) {
            differentMethods[h] = result[h];
        }

        return differentMethods;
    }
    #endregion
}
