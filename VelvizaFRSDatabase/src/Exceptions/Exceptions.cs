using System;

namespace Velviza.Frs.Database.Exceptions
{
    /// <summary>
    /// Root of the product's own errors; ExceptionName carries the concrete type's name for the error log.
    /// </summary>
    public class FrsException : Exception
    {
        public string ExceptionName { get; protected set; }

        public FrsException(string message) : base(message)
        {
            ExceptionName = "FrsException";
        }

        public FrsException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "FrsException";
        }
    }

    /// <summary>
    /// Base of the database layer's errors.
    /// </summary>
    public class DatabaseException : FrsException
    {
        public DatabaseException(string message) : base(message)
        {
            ExceptionName = "DatabaseException";
        }

        public DatabaseException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "DatabaseException";
        }
    }

    /// <summary>
    /// A database file to be created exists already.
    /// </summary>
    public class DatabaseFileAlreadyExistsException : DatabaseException
    {
        public DatabaseFileAlreadyExistsException(string message) : base(message)
        {
            ExceptionName = "DatabaseFileAlreadyExistsException";
        }

        public DatabaseFileAlreadyExistsException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "DatabaseFileAlreadyExistsException";
        }
    }

    /// <summary>
    /// The database file to connect to does not exist.
    /// </summary>
    public class DatabaseFileNotFoundException : DatabaseException
    {
        public DatabaseFileNotFoundException(string message) : base(message)
        {
            ExceptionName = "DatabaseFileNotFoundException";
        }

        public DatabaseFileNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "DatabaseFileNotFoundException";
        }
    }

    /// <summary>
    /// The database file is in use elsewhere.
    /// </summary>
    public class DatabaseFileSharingException : DatabaseException
    {
        public DatabaseFileSharingException(string message) : base(message)
        {
            ExceptionName = "DatabaseFileSharingException";
        }

        public DatabaseFileSharingException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "DatabaseFileSharingException";
        }
    }

    /// <summary>
    /// The disk is full while the database is created or written.
    /// </summary>
    public class DiskFullForDatabaseException : DatabaseException
    {
        public DiskFullForDatabaseException(string message) : base(message)
        {
            ExceptionName = "DiskFullForDatabaseException";
        }

        public DiskFullForDatabaseException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "DiskFullForDatabaseException";
        }
    }

    /// <summary>
    /// A record with the same key (name) exists already.
    /// </summary>
    public class DuplicateRecordException : DatabaseException
    {
        public DuplicateRecordException(string message) : base(message)
        {
            ExceptionName = "DuplicateRecordException";
        }

        public DuplicateRecordException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "DuplicateRecordException";
        }
    }

    /// <summary>
    /// The database file name is not valid.
    /// </summary>
    public class InvalidDatabaseFileNameException : DatabaseException
    {
        public InvalidDatabaseFileNameException(string message) : base(message)
        {
            ExceptionName = "InvalidDatabaseFileNameException";
        }

        public InvalidDatabaseFileNameException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "InvalidDatabaseFileNameException";
        }
    }

    /// <summary>
    /// The database path is not valid.
    /// </summary>
    public class InvalidDatabasePathException : DatabaseException
    {
        public InvalidDatabasePathException(string message) : base(message)
        {
            ExceptionName = "InvalidDatabasePathException";
        }

        public InvalidDatabasePathException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "InvalidDatabasePathException";
        }
    }

    /// <summary>
    /// There is no data to export.
    /// </summary>
    public class NoDataException : DatabaseException
    {
        public NoDataException(string message) : base(message)
        {
            ExceptionName = "NoDataException";
        }

        public NoDataException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "NoDataException";
        }
    }

    /// <summary>
    /// The record asked for does not exist.
    /// </summary>
    public class RecordNotFoundException : DatabaseException
    {
        public RecordNotFoundException(string message) : base(message)
        {
            ExceptionName = "RecordNotFoundException";
        }

        public RecordNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "RecordNotFoundException";
        }
    }

    /// <summary>
    /// The system settings could not be read or saved.
    /// </summary>
    public class SystemDataException : DatabaseException
    {
        public SystemDataException(string message) : base(message)
        {
            ExceptionName = "SystemDataException";
        }

        public SystemDataException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "SystemDataException";
        }
    }

    /// <summary>
    /// The columns chosen as range and row of an import are not valid.
    /// </summary>
    public class InvalidRangeRowException : FrsException
    {
        public InvalidRangeRowException(string message) : base(message)
        {
            ExceptionName = "InvalidRangeRowException";
        }

        public InvalidRangeRowException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "InvalidRangeRowException";
        }
    }

    /// <summary>
    /// The map size is not valid.
    /// </summary>
    public class MapSizeException : FrsException
    {
        public MapSizeException(string message) : base(message)
        {
            ExceptionName = "MapSizeException";
        }

        public MapSizeException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "MapSizeException";
        }
    }

    /// <summary>
    /// Navigation over the plots failed.
    /// </summary>
    public class NavigationException : FrsException
    {
        public NavigationException(string message) : base(message)
        {
            ExceptionName = "NavigationException";
        }

        public NavigationException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "NavigationException";
        }
    }

    /// <summary>
    /// A trait of an import is not valid.
    /// </summary>
    public class TraitException : FrsException
    {
        public TraitException(string message) : base(message)
        {
            ExceptionName = "TraitException";
        }

        public TraitException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "TraitException";
        }
    }

    /// <summary>
    /// Importing traits into the system database failed.
    /// </summary>
    public class TraitImportException : FrsException
    {
        public TraitImportException(string message) : base(message)
        {
            ExceptionName = "TraitImportException";
        }

        public TraitImportException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "TraitImportException";
        }
    }

    /// <summary>
    /// An output file exists already.
    /// </summary>
    public class FileExistsException : FrsException
    {
        public FileExistsException(string message) : base(message)
        {
            ExceptionName = "FileExistsException";
        }

        public FileExistsException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "FileExistsException";
        }
    }
}
