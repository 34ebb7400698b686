/*
 * Provides four named stores that map ids to strings. Three of them write each change to
 * PlayerPrefs and reload their contents when they are created; temporary lives only in memory.
 * Values are turned into strings with ToString on write. The getters return 0, false or an empty
 * string when an id is missing or its text doesn't parse.
 */
using System.Collections.Generic;
using UnityEngine;

public class fgStorage {

    public static StorageUnit settings = new StorageUnit("settings",true);
	public static StorageUnit statistics = new StorageUnit("statistics",true);
	public static StorageUnit persistent = new StorageUnit("persistent",true);
	public static StorageUnit temporary = new StorageUnit("temporary",false);

}


/**
* StorageUnit class
*/
public class StorageUnit{
	
	/**
	*  Fields
	*/		
	private string _key;
	private bool _persistent;
	private Dictionary<string, string> _variables;
	
	/**
	*  Constructor
	*/
	public StorageUnit(string pKey, bool pPersistent) {
		_key = pKey;
		_persistent = pPersistent;
		_variables = new Dictionary<string, string>();
		Load();
	}
	
	/**
	*  Exposed methods
	*/
	public void Set(string pID, object value, bool overwrite){
		// With overwrite false an existing value stays, but it is still saved again.
		if(!Has(pID) || overwrite)
			_variables[pID] = value.ToString();
		
		if(_persistent)
			SaveValue(pID);
	}
	public string GetString(string pID){
		return Has(pID)?_variables[pID]:string.Empty;
	}
	public int GetInt(string pID){		
		if(!Has(pID)) return 0;
		int value = 0;
		// TryParse sets value to 0 when the text isn't an integer.
		int.TryParse(_variables[pID],out value);			
		return value;	
	}
	public float GetFloat(string pID){	
		if(!Has(pID)) return 0;
		float value = 0;
		float.TryParse(_variables[pID],out value);			
		return value;		
	}
	public bool GetBool(string pID){
        if (!Has(pID)) return false;
		bool value = false;
		bool.TryParse(_variables[pID],out value);			
		return value;			
	}	
	public void Delete(){
		if(!_persistent) return;
		foreach(KeyValuePair<string,string> pair in _variables){
			PlayerPrefs.DeleteKey( GetSaveKey(pair.Key) );
		}
		// The index key is kept, but Load skips ids whose value keys are gone.
		_variables = new Dictionary<string, string>();
	}
	public void Delete(string pID){
		// Temporary units ignore deletes, even from memory.
		if(!Has(pID) || !_persistent) return;
		PlayerPrefs.DeleteKey( GetSaveKey(pID) );
		_variables.Remove(pID);
	}
	
	/**
	*  Private methods
	*/
	private void SaveValue(string pID){
		if(!_persistent) return;
		// Each value is stored under "_evrira_<unit>_<id>". An index key lists every id followed
		// by '%', so Load can find them all again.
		PlayerPrefs.SetString(GetSaveKey(pID),_variables[pID]);
		// The index is rebuilt from every id on each save, so "a" and "b" give "a%b%".
		string keys = string.Empty;
		foreach(KeyValuePair<string,string> pair in _variables){
			keys += pair.Key+"%";
		}		
		PlayerPrefs.SetString("_evrira_allkeys_"+_key,keys);
	}
	private void Load(){
		if(!_persistent) return;
		
		string pKey = "_evrira_allkeys_"+_key;
		
		if(!PlayerPrefs.HasKey(pKey)) return;
		string[] unitKeys = PlayerPrefs.GetString(pKey).Split('%');
		foreach(string unitKey in unitKeys){
			string pSaveKey = GetSaveKey(unitKey);
			if (PlayerPrefs.HasKey(pSaveKey)){
				_variables.Add(unitKey, PlayerPrefs.GetString(pSaveKey));
			}							
		}
	}
		
	/**
	*  Properties
	*/
	public string StorageKey{
		get{
			return _key;
		}
	}
		
	/**
	*  Utilities
	*/
	public bool Has(string pID){
		return _variables.ContainsKey(pID);
	}	
	
	private string GetSaveKey(string pID){
		return "_evrira_"+_key+"_"+pID;
	}

	public Dictionary<string,string> GetAll(){
		// Returns the live dictionary, so changes made by callers change the store.
		return _variables;
	}
	
}
