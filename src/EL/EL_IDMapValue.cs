/// <summary>
/// EL_IDMap に入れる値：自分の ID を返す
/// </summary>
public interface EL_IDMapValue<K>
{
	K GetID();
}
