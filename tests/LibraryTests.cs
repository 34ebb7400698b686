/*
 * Checks that StorageUnit values persist through PlayerPrefs only for units made with true and
 * only when set with true. It also checks that fgStats keeps best and last values per key by its
 * SORT, formats TIME values as minutes:seconds and flags new records.
 */
using UnityEngine;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void StorageUnitsKeepValuesThroughPlayerPrefs()
	{
		StorageUnit pUnit = new StorageUnit("test", true);
		pUnit.Set("name", "Guy", true);
		pUnit.Set("count", 3, true);
		// Set with false is not stored: the reload below still reads 3.
		pUnit.Set("count", 4, false);
		pUnit.Set("speed", 1.5f, true);
		pUnit.Set("on", true, true);
		new StorageUnit("memory", false).Set("count", 1, true);
		
		StorageUnit pLoaded = new StorageUnit("test", true);
		Assert.Equal("Guy", pLoaded.GetString("name"));
		Assert.Equal(3, pLoaded.GetInt("count"));
		Assert.Equal(1.5f, pLoaded.GetFloat("speed"));
		Assert.True(pLoaded.GetBool("on"));
		Assert.Empty(new StorageUnit("memory", false).GetAll());
		
		pLoaded.Delete("name");
		Assert.False(new StorageUnit("test", true).Has("name"));
		Assert.True(new StorageUnit("test", true).Has("count"));
		pLoaded.Delete();
		Assert.Empty(new StorageUnit("test", true).GetAll());
	}
	
	[Fact]
	public void StatsRecordBySortAndSaveInStorage()
	{
		fgStorage.statistics.Set("loaded", "7%2%1", true);
		// The first %-separated field of a stored stat is what GetBest shows.
		Assert.Equal("7", fgStats.GetBest("loaded"));
		
		fgStats.Set("time", 125.7f, fgStats.TYPE.TIME, fgStats.SORT.MAX);
		Assert.True(fgStats.IsRecord("time"));
		fgStats.Set("time", 100, fgStats.TYPE.TIME, fgStats.SORT.MAX);
		Assert.False(fgStats.IsRecord("time"));
		// Under MAX the 125.7 s best stays, shown as 02:05, while 100 s is only the last.
		Assert.Equal("02:05", fgStats.GetBest("time"));
		Assert.Equal("01:40", fgStats.GetLast("time"));
		Assert.Equal("125.7%0%1", fgStorage.statistics.GetString("time"));
		
		fgStats.Set("coins", 10, fgStats.TYPE.INT, fgStats.SORT.ACCUMULATE);
		fgStats.Set("coins", -3, fgStats.TYPE.INT, fgStats.SORT.ACCUMULATE);
		fgStats.Set("coins", 3, fgStats.TYPE.FLOAT, fgStats.SORT.MAX);
		Assert.Equal("13", fgStats.GetBest("coins"));
		
		fgStats.Set("lap", 80, fgStats.TYPE.TIME, fgStats.SORT.MIN);
		fgStats.Set("lap", 95, fgStats.TYPE.TIME, fgStats.SORT.MIN);
		Assert.Equal("01:20", fgStats.GetLast("lap"));
		// 70 s beats the 80 s best of a MIN stat, so it is a record.
		fgStats.Set("lap", 70, fgStats.TYPE.TIME, fgStats.SORT.MIN);
		Assert.True(fgStats.IsRecord("lap"));
		Assert.Equal("01:10", fgStats.GetBest("lap"));
		
		fgStats.Reset();
		Assert.Equal("00:00", fgStats.GetBest("time"));
		Assert.False(fgStorage.statistics.Has("time"));
	}
}
