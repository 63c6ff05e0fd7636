/*
 * Static wrapper around ES2 that saves and loads values by string key. Each typed loader checks
 * ES2.Exists first. An existing key returns the stored value. A missing key returns the caller's
 * default and, when asked, saves that default so later loads find it. A key should be loaded with
 * the same type it was saved as.
 */
using UnityEngine;
using System.Collections.Generic;

public class DB {
	
	public static bool logDB = true;
	
	public static void saveDataInt(string key, int newValue){
		ES2.Save(newValue, key);
		log("Saved data (Key: " + key + " - Value: " + newValue + ")");
	}

	public static void saveDataFloat(string key, float newValue){
		ES2.Save(newValue, key);
		log("Saved data (Key: " + key + " - Value: " + newValue + ")");
	}

	public static void saveDataBool(string key, bool newValue){
		ES2.Save(newValue, key);
		log("Saved data (Key: " + key + " - Value: " + newValue + ")");
	}

	public static void saveDataList<T>(string key, List<T> newValue){
		ES2.Save(newValue, key);
		log("Saved data (Key: " + key + " - Value: " + newValue + ")");
	}

	public static void saveDataDictionary<KT, VT>(string key, Dictionary<KT, VT> newValue){
		ES2.Save(newValue, key);
		log("Saved data (Key: " + key + " - Value: " + newValue + ")");
	}

	/// <summary>
	/// Only this loader has default parameter values, so loadDataInt(key) on its own returns 0 for
	/// a missing key without saving anything.
	/// </summary>
	public static int loadDataInt(string key, int defaultValue = 0, bool createAndSaveWithDefaultIfNotExist = false){
		if(ES2.Exists(key)){
			int val = ES2.Load<int>(key);
			log("Loaded data (Key: " + key + " - Value: " + val + ")");
			return val;
		}else{
			if(createAndSaveWithDefaultIfNotExist){
				log("Cannot load, but creating and saving with default");
				saveDataInt(key, defaultValue);
				return defaultValue;
			}else{
				log("Cannot load (NOT EXIST): " + key);
				return defaultValue;
			}
		}
	}
	
	public static float loadDataFloat(string key, float defaultValue, bool createAndSaveWithDefaultIfNotExist = false){
		if(ES2.Exists(key)){
			float val = ES2.Load<float>(key);
			log("Loaded data (Key: " + key + " - Value: " + val + ")");
			return val;
		}else{
			if(createAndSaveWithDefaultIfNotExist){
				log("Cannot load, but creating and saving with default");
				saveDataFloat(key, defaultValue);
				return defaultValue;
			}else{
				log("Cannot load (NOT EXIST): " + key);
				return defaultValue;
			}
		}
	}
	
	public static bool loadDataBool(string key, bool defaultValue, bool createAndSaveWithDefaultIfNotExist){
		if(ES2.Exists(key)){
			bool val = ES2.Load<bool>(key);
			log("Loaded data (Key: " + key + " - Value: " + val + ")");
			return val;
		}else{
			if(createAndSaveWithDefaultIfNotExist){
				log("Cannot load, but creating and saving with default");
				saveDataBool(key, defaultValue);
				return defaultValue;
			}else{
				log("Cannot load (NOT EXIST): " + key);
				return defaultValue;
			}
		}
	}
	
	/// <summary>
	/// A missing key without the create flag returns null, not defaultValue, unlike the scalar
	/// loaders, so callers must handle null.
	/// </summary>
	public static List<T> loadDataList<T>(string key, List<T> defaultValue, bool createAndSaveWithDefaultIfNotExist){
		if(ES2.Exists(key)){
			List<T> val = ES2.LoadList<T>(key);
			log("Loaded data (Key: " + key + " - Value: " + val + ")");
			return val;
		}else{
			if(createAndSaveWithDefaultIfNotExist){
				log("Cannot load, but creating and saving with default");
				// The caller gets back the same list instance it passed in, not a freshly loaded
				// copy.
				saveDataList(key, defaultValue);
				return defaultValue;
			}else{
				log("Cannot load (NOT EXIST): " + key);
				return null;
			}
		}
	}
	
	/// <summary>
	/// Same rules as loadDataList: returns null when the key is missing and the create flag is
	/// false.
	/// </summary>
	public static Dictionary<KT, VT> loadDataDictionary<KT, VT>(string key, Dictionary<KT, VT> defaultValue, bool createAndSaveWithDefaultIfNotExist){
		if(ES2.Exists(key)){
			Dictionary<KT, VT> val = ES2.LoadDictionary<KT, VT>(key);
			log("Loaded data (Key: " + key + " - Value: " + val + ")");
			return val;
		}else{
			if(createAndSaveWithDefaultIfNotExist){
				log("Cannot load, but creating and saving with default");
				saveDataDictionary(key, defaultValue);
				return defaultValue;
			}else{
				log("Cannot load (NOT EXIST): " + key);
				return null;
			}
		}
	}
	
	public static void deleteDatabase(){
		log("WARNING! Deleteing database...");
		// Deletes by path rather than by key; the path is the app's persistent data folder.
		ES2.Delete(Application.persistentDataPath + "/");
	}
	
	/// <summary>
	/// Lets callers tell a stored value apart from a default before loading.
	/// </summary>
	public static bool isExist(string key){
		return ES2.Exists (key);
	}
	
	private static void log(string info){
		if(logDB){
		}
	}
	
}
