/*
 * Checks that requests, replies and events survive an XML round trip in the IpcMsg envelope,
 * keeping their concrete type and nested data. The last test uses reflection to find every
 * concrete message class in the envelope's assembly and round-trips a default instance of each. A
 * message class the envelope can't write and read back as the same type fails there.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Siemens.OptiClient.RemoteControlObjects;
using Xunit;

namespace Siemens.OptiClient.RemoteControlObjects.Tests
{
	public class MessageXmlTests
	{
		/// <summary>
		/// Writes the message into an IpcMsg and reads it back, as both ends of the pipe do.
		/// </summary>
		static object RoundTrip(object item)
		{
			// XmlSerializer must know every concrete type that can stand in Item, and Serialize
			// throws for a type it does not know.
			XmlSerializer serializer = new XmlSerializer(typeof(IpcMsg));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, new IpcMsg { Item = item });
			return ((IpcMsg)serializer.Deserialize(new StringReader(writer.ToString()))).Item;
		}

		[Fact]
		public void RequestTravelsInTheEnvelope()
		{
			// Two media types, to show that the array comes back in the same order.
			MakeCallRequest request = new MakeCallRequest { correlationId = 7, LineId = "line1", destination = "+49891234", mediaTypes = new[] { MediaTypes.Audio, MediaTypes.Video } };

			MakeCallRequest read = Assert.IsType<MakeCallRequest>(RoundTrip(request));

			Assert.Equal(7, read.correlationId);
			Assert.Equal("line1", read.LineId);
			Assert.Equal("+49891234", read.destination);
			Assert.Equal(new[] { MediaTypes.Audio, MediaTypes.Video }, read.mediaTypes);
		}

		[Fact]
		public void ReplyCarriesItsExceptionAndData()
		{
			GetConferenceByIdReply reply = new GetConferenceByIdReply
			{
				correlationId = 3,
				exceptionOccured = new Exception { message = "GetConferenceByIdRequestProcessor.ProcessRequest : no service", type = "Siemens.UCSolutions.Sdk.Osc.Common.Exception.SDKServiceNotFoundException" },
				conferenceData = new ConferenceData
				{
					conferenceId = "c1",
					participantCount = 1,
					state = ConferenceStateServlet.Active,
					participants = new[] { new Participant { address = "4711", user = new UserInfo { display = "Anna" }, servicePermitted = new[] { PermittedService.Audio } } },
					recurrenceInformation = new ConferenceRecurrenceInformation { exceptions = new[] { new ConferenceRecurrenceException { recurrenceId = "r2" } } },
				},
			};

			GetConferenceByIdReply read = Assert.IsType<GetConferenceByIdReply>(RoundTrip(reply));

			Assert.Equal(3, read.correlationId);
			Assert.Equal(reply.exceptionOccured.message, read.exceptionOccured.message);
			Assert.Equal(reply.exceptionOccured.type, read.exceptionOccured.type);
			Assert.Equal(ConferenceStateServlet.Active, read.conferenceData.state);
			// webState was never set, and it reads back as null, so unset fields gain no value on
			// the way.
			Assert.Null(read.conferenceData.webState);
			Assert.Equal("Anna", read.conferenceData.participants[0].user.display);
			Assert.Equal("r2", read.conferenceData.recurrenceInformation.exceptions[0].recurrenceId);

			// Same shape as the reply to a message that carries no item: id -1 and no exception.
			ErrorReply error = Assert.IsType<ErrorReply>(RoundTrip(new ErrorReply { correlationId = -1, errorMsg = "No item inside IPC Message." }));
			Assert.Equal("No item inside IPC Message.", error.errorMsg);
			Assert.Null(error.exceptionOccured);
		}

		[Fact]
		public void EventTravelsInTheEnvelope()
		{
			CallAddedEvent added = new CallAddedEvent
			{
				callId = "call1",
				call = new Call
				{
					Id = "call1",
					State = CallState.Alerting,
					RemoteUri = new Uri { Address = "4711", Name = "Anna" },
					Commands = new[] { new CallCommand { Id = "Answer", Enabled = true, Parameters = new[] { new CommandParameter { Id = "p", Value = "1" } } } },
					MediaTypes = new[] { MediaTypes.Audio },
				},
			};

			CallAddedEvent read = Assert.IsType<CallAddedEvent>(RoundTrip(added));

			Assert.Equal("call1", read.callId);
			Assert.Equal(CallState.Alerting, read.call.State);
			Assert.Equal("Anna", read.call.RemoteUri.Name);
			Assert.Equal("1", read.call.Commands[0].Parameters[0].Value);

			// A feature event may carry any kind of device feature.
			DeviceFeatureAddedEvent feature = Assert.IsType<DeviceFeatureAddedEvent>(RoundTrip(new DeviceFeatureAddedEvent { DeviceFeatureId = "f1", DeviceFeature = new ActionGroupPickup { Id = "f1", RemoteUser = "4712" } }));
			// The feature comes back as the derived class, with its own field, not as the base
			// type.
			Assert.Equal("4712", Assert.IsType<ActionGroupPickup>(feature.DeviceFeature).RemoteUser);
		}

		[Fact]
		public void EveryMessageClassTravelsInTheEnvelope()
		{
			// Abstract classes are skipped because Activator can't create them.
			Type[] messages = typeof(IpcMsg).Assembly.GetTypes()
				.Where(t => !t.IsAbstract && (typeof(Request).IsAssignableFrom(t) || typeof(Reply).IsAssignableFrom(t) || typeof(Event).IsAssignableFrom(t)))
				.ToArray();

			// Requires more than 400 classes, so a query that finds few or none fails instead of
			// passing with an empty loop.
			Assert.True(messages.Length > 400);
			foreach (Type message in messages)
			{
				// Compares types only. It also requires each message class to have a public
				// parameterless constructor for Activator.
				Assert.Equal(message, RoundTrip(Activator.CreateInstance(message)).GetType());
			}
		}
	}
}
