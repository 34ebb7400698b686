/*
 * Keeps named statistics in memory, each with a display type and a rule for combining values. The
 * best values are stored in fgStorage.statistics as "best%type%sort" strings. Most public methods
 * first call Load, directly or through Has, and it reads the stored entries only once. Set creates
 * a missing entry and starts a new run once last has been read through GetLast or IsRecord. It
 * then combines the value into best and last, flags a record if best changed, and saves.
 */
using System.Collections.Generic;
using UnityEngine;

public static class fgStats {

	public enum TYPE {TIME,FLOAT,INT};
	public enum SORT {ACCUMULATE,MAX,MIN};
		
	/*
	 *  Stats unit
	*/
	private class StatsUnit{		
		public TYPE type;
        public SORT sort;
        public float best = 0;
        public float last = 0;
        public bool isRecord = false;
        public bool hasViewedLast = false;

		public string BestToString(){
			return ToString(best,type);
		}

		public string LastToString(){
			return ToString(last,type);
		}

		public static string ToString(float value, TYPE pType){
			switch(pType){
                case TYPE.TIME:
				// Example: 125.7 s gives 2 minutes and 5 seconds, shown as "02:05".
				int minutes = Mathf.FloorToInt(value / 60);
				int seconds = Mathf.FloorToInt(value - minutes * 60);
				string time = minutes<10?"0"+minutes:""+minutes;
				time += ":";
				time += seconds<10?"0"+seconds:""+seconds;
				return time;
			case TYPE.FLOAT:
				return ""+value;
			
			case TYPE.INT:
				return ""+Mathf.RoundToInt(value);
			}
			return string.Empty;
		}
		
		public void Reset(){
			best = 0;
            last = 0;
            isRecord = false;
		}
	}
	
	/*
	 * static members
	*/
	private static Dictionary<string,StatsUnit> _stats = new Dictionary<string, StatsUnit>();	
	private static bool _hasLoaded = false;
	
	/*
	 * static Methods
	*/
	private static void Load(){
		// The flag is set before the loop because Add calls Has, which calls Load again.
		if (_hasLoaded) return;
		_hasLoaded = true;
		foreach(KeyValuePair<string,string> pair in fgStorage.statistics.GetAll()){
			
			string[] data = pair.Value.Split('%');
			
			// An entry with fewer than three '%' parts, or one that isn't a number, throws here.
			float value= float.Parse(data[0]);
			TYPE type = (TYPE)int.Parse(data[1]);
			SORT sort = (SORT)int.Parse(data[2]);
			
			// Entries read from storage are not written back.
			Add(pair.Key, type, sort, value, false);
		}
	}
	
	private static void Save(string pID){
		if (!Has(pID)) return;
		StatsUnit unit = GetStatsUnit(pID);
		string value = string.Empty;
		// Only best, type and sort are stored, so last and isRecord reset on every launch.
		value += unit.best;
		value += "%";
		value += (int)unit.type;
		value += "%";
		value += (int)unit.sort;
		fgStorage.statistics.Set(pID, value, true);		
	}
	
	private static void Add(string pID, TYPE pType, SORT pSort, float pValue){
		Add(pID, pType, pSort, pValue, true);
	}
	
	private static void Add(string pID, TYPE pType, SORT pSort, float pValue, bool pSave){
		
		// An existing id keeps its first type and sort, and later values for them are ignored.
		if (Has(pID)) return;
		
		StatsUnit unit = new StatsUnit();
		unit.type = pType;
		unit.sort = pSort;
		unit.best = pValue;
		_stats.Add(pID,unit);
		
		if (pSave) Save(pID);
	}
	
	
	public static void Set(string pID, float pValue, TYPE pType, SORT pSort){
		
		Load();
		
		Add(pID, pType, pSort, 0);
		StatsUnit unit = GetStatsUnit(pID);
		
		if(unit.hasViewedLast){
			unit.last = 0;
			unit.isRecord = false;
			unit.hasViewedLast = false;
		}
		
		float pBest = unit.best;
		
		switch (unit.sort) {
		case SORT.ACCUMULATE:
			// best only grows: with best 10, a value of 3 gives 13 and a value of -2 leaves 10.
			// last keeps the largest single value of the run.
			unit.best = Mathf.Max(unit.best,unit.best+pValue);
			unit.last = Mathf.Max(unit.last,pValue);
			break;
		case SORT.MAX:
			unit.best = Mathf.Max(unit.best,pValue);
			unit.last = Mathf.Max(unit.last,pValue);
			break;
		case SORT.MIN:
			// Best and last start at 0, which here means no value yet, so the first value sets them.
			unit.best = unit.best == 0 ? pValue : Mathf.Min(unit.best,pValue);
			unit.last = unit.last == 0 ? pValue : Mathf.Min(unit.last,pValue);
			break;
		}
		
		// isRecord stays true until the next Set after the result has been read.
		if(pBest != unit.best)
			unit.isRecord = true;
		
		Save(pID);	
	
	}
	
	public static bool Has(string pID){
		Load();
		return _stats.ContainsKey(pID);
	}
	
	private static StatsUnit GetStatsUnit(string pID){
		if (!Has(pID)) return null;
		return _stats[pID];
	}
	
	public static string GetBest(string pID){
		if(!Has(pID)) return string.Empty;		
		StatsUnit unit = GetStatsUnit(pID);
		return unit.BestToString();			
	}
	
	public static string GetLast(string pID){
		
		if(!Has(pID)) return string.Empty;
		
		StatsUnit unit = GetStatsUnit(pID);
		unit.hasViewedLast = true;
		return unit.LastToString();	

	}
	
	public static bool IsRecord(string pID){
		if(!Has(pID)) return false;
		StatsUnit unit = GetStatsUnit(pID);
		unit.hasViewedLast = true;
		return unit.isRecord;
	}
	
	public static List<string> GetAll(){
		Load();
		return new List<string>(_stats.Keys); 
	}

	/// <summary>
	/// Entries stay in memory with zeroed values, but their stored copies are deleted.
	/// </summary>
	public static void Reset(){
		foreach(KeyValuePair<string, StatsUnit> pair  in _stats){
            pair.Value.Reset();
		}
		
		fgStorage.statistics.Delete();
	}

}
