/*
 * Lists the regrouping operations that move characters, buildings, building skins and their child
 * objects between parents.
 */
namespace Assets.Scripts.Actions
{
	public enum ParentState
	{
		/// <summary>
		/// Values are implicit, 0 through 8 in declaration order, so any stored or compared number
		/// changes if members are reordered or inserted.
		/// </summary>
		CharacterToCharacter,                   // Группа -  перемещение персонажей из одного parenta в другой (равнозначные).
		BuildingToCharacter,                    // Группа -  перемещение строений в персонажей.
		BuildingSkinToCharacter,                // Группа -  перемещение отдельных кусков внешнего строений в персонажей.
		CharacterToBuildingSkin,                // Группа -  перемещение персонажей в скин строения.
		SetBuildingSkinToBuilding,				// Группа -  перемещение скинов строений в строения.
		SetCharacterToCustomization,            // Группа -  перемещение всех детей (customisationSkinObject) у СharacterSkin к Customization.
		SetCharacterToMainParent,               // Группа -  перемещение всех детей  customisationSkinObject из Widget в Customization на MainParent.
		SetBuildingSkinObjectToCharacter,       // Группа -  перемещение UnimportantObject на Character. Назначение CharacterFolowTarget и активации объектов.
		SetBuildingSkinObjectBackToBuilding     // Группа -  перемещение UnimportantObject обратно к Building обнуление CharacterFolowTarget и деактивации объектов.
	}
}
