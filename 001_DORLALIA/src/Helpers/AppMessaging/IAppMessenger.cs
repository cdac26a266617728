using CommunityToolkit.Mvvm.Messaging;
using DORLALIA.Helpers.AppMessaging.Messages;

namespace DORLALIA.Helpers.AppMessaging;

/// <summary>
/// App-wide messaging wrapper over the CommunityToolkit messenger. Message types are limited to
/// BaseMessage subclasses.
/// </summary>
public interface IAppMessenger
{
    /// <summary>
    /// Cancels any pending result transmission.
    /// </summary>
    void Cleanup();

    /// <summary>
    /// Returns whether or not a recipient is subscribed to transmissions of type <typeparamref name="TMessage"></typeparamref>.
    /// </summary>
    bool IsRegistered<TMessage>(object recipient) where TMessage : BaseMessage;

    /// <summary>
    /// Registers a recipient for a type of message <typeparamref name="TMessage"/>.
    /// The action parameter will be
    /// executed when a message of type <typeparamref name="TMessage"/> is sent.
    /// </summary>
    void Register<TMessage>(object recipient, MessageHandler<object, TMessage> handler) where TMessage : BaseMessage;

    /// <summary>
    /// Clears all of the registrations for the app.
    /// </summary>
    void Reset();

    /// <summary>
    /// Sends a result transmission.
    /// </summary>
    void Send<TMessage>(TMessage message, object sender) where TMessage : BaseMessage;

    /// <summary>
    /// Unregisters a recipient.
    /// </summary>
    void Unregister<TMessage>(object recipient) where TMessage : BaseMessage;

    /// <summary>
    /// Unregisters all receipients.
    /// </summary>
    void UnregisterAll(object recipient);
}
