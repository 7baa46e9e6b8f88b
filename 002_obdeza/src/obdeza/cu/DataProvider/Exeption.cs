/*
 * Five exception types derive from ApplicationException, each with a message-only constructor and
 * a message-plus-inner-exception constructor. Callers can therefore tell server connection, server
 * command, login, client connection and client command failures apart by type. DBConnection throws
 * the server connection and server command kinds and wraps the original error as the inner
 * exception. The config provider throws the login kind.
 */
using System;

namespace obdeza.cu.DataProvider
{
    public class ServerOpenConnectionException : ApplicationException
    {
        public ServerOpenConnectionException(string Message) : base(Message)
        {
        }

        public ServerOpenConnectionException(string Message, Exception InnerException)
            : base(Message, InnerException)
        {
        }
    }

    public class ServerCommandException : ApplicationException
    {
        public ServerCommandException(string Message) : base(Message)
        {
        }

        public ServerCommandException(string Message, Exception InnerException)
            : base(Message, InnerException)
        {
        }
    }

    /// <summary>
    /// Thrown by the config provider when the user and password lookup returns no row.
    /// </summary>
    public class ServerLoginInvalidException : ApplicationException
    {
        public ServerLoginInvalidException(string Message) : base(Message)
        {
        }

        public ServerLoginInvalidException(string Message, Exception InnerException)
            : base(Message, InnerException)
        {
        }
    }

    public class ClientOpenConnectionException : ApplicationException
    {
        public ClientOpenConnectionException(string Message) : base(Message)
        {
        }

        public ClientOpenConnectionException(string Message, Exception InnerException)
            : base(Message, InnerException)
        {
        }
    }

    public class ClientCommandException : ApplicationException
    {
        public ClientCommandException(string Message) : base(Message)
        {
        }

        public ClientCommandException(string Message, Exception InnerException)
            : base(Message, InnerException)
        {
        }
    }
}
