using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    /// <summary>
    /// The designer's undo stack: units are kept in order with a position, so undone units can
    /// be redone until a new change drops them.
    /// </summary>
    public class UndoEngineService : UndoEngine, IUndoHandler
    {
        private readonly List<UndoUnit> _units = new List<UndoUnit>();
        private int _position;

        public UndoEngineService(IServiceProvider provider) : base(provider)
        {
        }

        public bool EnableUndo
        {
            get { return _position > 0; }
        }

        public bool EnableRedo
        {
            get { return _position < _units.Count; }
        }

        public void Undo()
        {
            if (EnableUndo)
            {
                _position--;
                _units[_position].Undo();
            }
        }

        public void Redo()
        {
            if (EnableRedo)
            {
                // An undo unit toggles: undoing it again redoes it.
                _units[_position].Undo();
                _position++;
            }
        }

        protected override void AddUndoUnit(UndoUnit unit)
        {
            _units.RemoveRange(_position, _units.Count - _position);
            _units.Add(unit);
            _position = _units.Count;
        }
    }
}
