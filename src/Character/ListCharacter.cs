/*
 * Wraps lists of character, enemy and castle models. The character list can be filled by copying
 * another list or by adding heroes whose charID is not yet present.
 */
using System.Collections.Generic;
using solrezo.model;
using UnityEngine;

namespace solrezo.Character
{
    [SelectionBaseAttribute]
    public class ListCharacter
    {
        public List<CharacterModel> listCharacters = new List<CharacterModel>();

        /// <summary>
        /// Appends a fresh CharacterModel copy of each of _other's heroes without clearing this
        /// list, so calling it twice duplicates the entries.
        /// </summary>
        public void CopyDataFromOther(ListCharacter _other)
        {
            for (int i = 0; i < _other.listCharacters.Count; i++)
            {
                CharacterModel _heroCopy = new CharacterModel();
                CharacterModel _characterOther = _other.listCharacters[i];
                _heroCopy.CopyDataFromOtherChar(_characterOther);
                listCharacters.Add(_heroCopy);
            }
        }

        //them nhan vat moi vao danh sach da giu
        public void AddNewCharacterModel(CharacterModel _newChar)
        {
            // Scans by charID; if a hero with the same charID is already held, the new one is
            // dropped and the existing entry is kept.
            bool _isOldHero = false;
            for (int i = 0; i < listCharacters.Count; i++)
            {
                if (listCharacters[i].charID == _newChar.charID)
                {
                    _isOldHero = true;
                    break;
                }
            }

            if (!_isOldHero)
            {
                listCharacters.Add(_newChar);
            }
        }
    }

    [SelectionBaseAttribute]
    public class ListEnemy
    {
        public List<EnemyModel> listEnemy = new List<EnemyModel>();
    }

    [SelectionBaseAttribute]
    public class ListCastle
    {
        public List<CastleModel> listCastle = new List<CastleModel>();
    }
}
