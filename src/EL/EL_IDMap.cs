/*
 * Indexes values by the ID each returns, leaving out those equal to the none ID; when IDs repeat,
 * the later value wins.
 */
using System.Collections.Generic;

/// <summary>
/// ID から値を引く表（ID が「なし」の値は入れない）
/// </summary>
public class EL_IDMap<K, V> where V : class, EL_IDMapValue<K>
{
	private Dictionary<K, V> mMap;	//!< ID / 値

	public EL_IDMap( V[] iValues, K iNoneID )
	{
		mMap = new Dictionary<K, V>();
		foreach ( V aValue in iValues )
		{
			K aID = aValue.GetID();
			if ( EqualityComparer<K>.Default.Equals( aID, iNoneID ) ) continue;
			mMap[aID] = aValue;
		}
	}

	//!< ID があるか
	public bool ContainsKey( K iID )
	{
		return mMap.ContainsKey( iID );
	}

	//!< 値取得（ID が必ずある時）
	public V this[K iID]
	{
		// Throws for a missing ID, where Get returns null.
		get { return mMap[iID]; }
	}

	//!< 値取得（無ければ null）
	public V Get( K iID )
	{
		V aValue;
		return mMap.TryGetValue( iID, out aValue ) ? aValue : null;
	}
}
