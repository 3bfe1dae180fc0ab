/*
 * Event data that carries an integer Id and, from the second constructor, a SqlDateTime RepId; the
 * private setters mean both values are fixed once the object is built.
 */
using System.Data.SqlTypes;

namespace Velviza.FRS.Base.CollectData
{
    public sealed class IdChangeEventArgs : System.EventArgs
    {

        #region Constructors (2) 

        public IdChangeEventArgs(int id)
        {
            Id = id;
        }

        public IdChangeEventArgs(int id, SqlDateTime repId)
        {
            Id = id;
            RepId = repId;
        }

        #endregion Constructors 

        #region Properties (2) 

        public int Id { get; private set; }

        public SqlDateTime RepId { get; private set; }

        #endregion Properties 
    }
}
