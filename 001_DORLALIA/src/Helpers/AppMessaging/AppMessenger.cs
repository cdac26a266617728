/*
 * Wraps the toolkit's process-wide WeakReferenceMessenger behind IAppMessenger and exposes one
 * static Shared instance. Every instance forwards to the same default messenger, so registrations
 * made through any of them are visible to all, and Reset clears them for everyone. Send stamps the
 * sender onto the message before it is delivered.
 */
using CommunityToolkit.Mvvm.Messaging;
using DORLALIA.Helpers.AppMessaging.Messages;
using DORLALIA.Helpers.ErrorLog;
using System.Diagnostics;

namespace DORLALIA.Helpers.AppMessaging
{
    public class AppMessenger : IAppMessenger
    {
        public static AppMessenger Shared { get; private set; } = new AppMessenger();
        private WeakReferenceMessenger? _wMessenger => WeakReferenceMessenger.Default;

        public void Cleanup()
        {
            _wMessenger.Cleanup();
        }

        public bool IsRegistered<TMessage>(object recipient) where TMessage : BaseMessage
        {
            return _wMessenger.IsRegistered<TMessage>(recipient);
        }

        public void Register<TMessage>(object recipient, MessageHandler<object, TMessage> handler) where TMessage : BaseMessage
        {
            // The toolkit throws if a recipient registers twice for one message type, so any
            // existing registration is dropped first and the new handler replaces it.
            if (IsRegistered<TMessage>(recipient))
            {
                Unregister<TMessage>(recipient);
            }
            _wMessenger.Register<TMessage>(recipient, handler);
        }

        public void Reset()
        {
            _wMessenger.Reset();
        }

        public void Send<TMessage>(TMessage message, object sender) where TMessage : BaseMessage
        {
            // Any failure during delivery, including one thrown by a recipient's handler, is
            // logged with the current frame's file and method and then swallowed, so the caller
            // never sees it.
            try
            {
                message.Sender = sender;
                _wMessenger.Send(message);
            }
            catch (Exception ex)
            {
                var sourceFileName = new StackTrace(true).GetFrame(0)!.GetFileName()!;
                var sourceMethodName = new StackTrace(true).GetFrame(0)!.GetMethod()!.Name;
                ErrLog.Log(sourceFileName, sourceMethodName, ex);
            }
        }

        public void Unregister<TMessage>(object recipient) where TMessage : BaseMessage
        {
            _wMessenger.Unregister<TMessage>(recipient);
        }

        public void UnregisterAll(object recipient)
        {
            _wMessenger.UnregisterAll(recipient);
        }
    }
}
