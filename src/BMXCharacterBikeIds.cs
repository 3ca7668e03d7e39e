/// <summary>
/// The character ids of CharacterData (its CharacterId values), named as in BMXBikeCharacterPrefabPaths.
/// </summary>
public class BMXCharacterBikeIds
{
	public enum Characters
	{
		BMX_BOY = 0,
		ERIC = 1,
		TRENDY_BOY = 2,
		BMX_GIRL = 3,
		KATNISS = 4,
		BMX_GIRL_2 = 5,
		BMX_BOY_DINO = 6,
		BMX_GIRL_UNICORN = 7
	}
}
