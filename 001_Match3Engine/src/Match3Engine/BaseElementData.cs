/*
 * The data of a cell's element as the level editor writes it: it makes its element on the board,
 * inside the parent element (GenerateNewElement), takes its values from the cell's data (SetData),
 * and gives the id of the chip that the board generates in the cell (-1: none).
 */
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    public abstract class BaseElementData
    {
        public abstract MonoBehaviour GenerateNewElement(Element parentElement);

        public abstract void SetData(Match3Level.CellData cell);

        public abstract int GetChipGenerationId();
    }
}
