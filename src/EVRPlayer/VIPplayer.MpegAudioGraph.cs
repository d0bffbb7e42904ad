/*
 * Builds an audio-only DirectShow graph for an MPEG file. A stream parser first counts the file's
 * audio streams and reads their IDs. A file source then feeds an MPEG-2 demultiplexer, on which
 * one output pin per stream (up to four) is created by hand and mapped to that stream's ID. Once
 * the source is wired to the demultiplexer, a demultiplexer output goes to the audio switch, and
 * each created pin gets its own chain of decoder, sample grabber and renderer. The method uses the
 * shared graphBuilder, renderer, switch and grabber-callback fields as they stand, and updates
 * audioStreams, AudioTrackCount and CurrentAudioTrack.
 */
using DirectShowLib;
using MelveDex;
using MpegStreamReader = A.MpegStreamReader;
using MediaFoundation;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace MelveDex.EVRPlayer
{
	public partial class VIPplayer : Image, IMFAsyncCallback, IDisposable
	{
		/// <summary>
		/// Returns true only when the source-to-demultiplexer connection returns 0 and every
		/// per-track chain is built without an exception; otherwise it returns false.
		/// </summary>
		private bool BuildMpegAudioGraph(string fileName)
		{
			int result = 10;
			AMMediaType mediaType1 = null;
			AMMediaType mediaType2 = null;
			AMMediaType mediaType3 = null;
			AMMediaType mediaType4 = null;
			// Stays false unless the end of the try block is reached, so a failed ConnectDirect or
			// any caught exception makes the method return false.
			bool success = false;
			// DetectSwap runs only while IsSwap is false, so once a file sets it, this method does
			// not clear it on later calls.
			if (IsSwap == false) {
				IsSwap = DetectSwap(fileName);
			}
			IMPEG2StreamIdMap streamMap1 = null;
			IMPEG2StreamIdMap streamMap2 = null;
			IMPEG2StreamIdMap streamMap3 = null;
			IMPEG2StreamIdMap streamMap4 = null;
			IBaseFilter demultiplexer = null;
			// The parser is used only to learn the number of audio streams and their IDs before
			// any filter exists, and it is closed again before the file source opens the same
			// file.
			MpegStreamReader parser = new MpegStreamReader(fileName);
			parser.Parse();
			// AudioTrackCount briefly holds the parsed count so both switches below can pick a
			// case; a count of 0 or above 4 matches no case, leaving every pin null and every
			// default ID in place.
			AudioTrackCount = parser.AudioStreamCount;
			// These defaults double as the fixed per-pin values used in the mappings below: pin 1
			// uses 160, pin 2 uses 161, pin 3 uses 162 and pin 4 uses 163.
			int streamId1 = 160;
			int streamId2 = 161;
			int streamId3 = 162;
			int streamId4 = 163;
			// Each media type is built from the stream IDs of the matching tracks; with three
			// tracks, the third track's pair of types comes from its ID and the constant 2, as in
			// the call below.
			switch (AudioTrackCount) {
				case 1: {
						streamId1 = parser.AudioStreams[0].StreamId;
						CreateAudioMediaTypes(streamId1, 1, out mediaType1, out mediaType2);
						break;
					}
				case 2: {
						streamId1 = parser.AudioStreams[0].StreamId;
						streamId2 = parser.AudioStreams[1].StreamId;
						CreateAudioMediaTypes(streamId1, streamId2, out mediaType1, out mediaType2);
						break;
					}
				case 3: {
						streamId1 = parser.AudioStreams[0].StreamId;
						streamId2 = parser.AudioStreams[1].StreamId;
						streamId3 = parser.AudioStreams[2].StreamId;
						CreateAudioMediaTypes(streamId1, streamId2, out mediaType1, out mediaType2);
						// mediaType4 is produced here even with three tracks, which is why the
						// three-track branch of the next switch frees it without creating a fourth
						// pin.
						CreateAudioMediaTypes(streamId3, 2, out mediaType3, out mediaType4);
						break;
					}
				case 4: {
						streamId1 = parser.AudioStreams[0].StreamId;
						streamId2 = parser.AudioStreams[1].StreamId;
						streamId3 = parser.AudioStreams[2].StreamId;
						streamId4 = parser.AudioStreams[3].StreamId;
						CreateAudioMediaTypes(streamId1, streamId2, out mediaType1, out mediaType2);
						CreateAudioMediaTypes(streamId3, streamId4, out mediaType3, out mediaType4);
						break;
					}
			}
			parser.Close();
			// AsyncReader serves as the file source; its IFileSourceFilter interface is what loads
			// the file into the graph.
			IBaseFilter sourceFilter = new AsyncReader() as IBaseFilter;
			result = graphBuilder.AddFilter(sourceFilter, "");
			CheckHr(result, "Source Filter added");
			IFileSourceFilter fileSource = sourceFilter as IFileSourceFilter;
			if (fileSource == null) {
				CheckHr(-1, "Could not create filter for loading the file");
			}
			// Load receives a null media type, so the reader works out the stream type itself.
			result = fileSource.Load(fileName, null);
			CheckHr(result, "Could not load file ");
			string pinName1 = "1";
			string pinName2 = "2";
			string pinName3 = "3";
			string pinName4 = "4";
			// The demultiplexer is added before any output pin is created, and its
			// IMpeg2Demultiplexer interface is what lets the code add pins with chosen media types
			// and names.
			demultiplexer = new MPEG2Demultiplexer() as IBaseFilter;
			graphBuilder.AddFilter(demultiplexer, "MPEG Demultiplexer");
			IMpeg2Demultiplexer demux = (IMpeg2Demultiplexer)demultiplexer;
			IPin audioPin1 = null;
			IPin audioPin2 = null;
			IPin audioPin3 = null;
			IPin audioPin4 = null;
			switch (AudioTrackCount) {
				case 1: {
						// Each pin is created from the media type prepared for its track; the type
						// is freed right after the call, whether or not the call succeeded.
						result = demux.CreateOutputPin(mediaType1, pinName1, out audioPin1);
						DsUtils.FreeAMMediaType(mediaType1);
						CheckHr(result, "Unable to create pin");
						streamMap1 = (IMPEG2StreamIdMap)audioPin1;
						// IMPEG2StreamIdMap.MapStreamId takes a stream ID first and a substream
						// filter value third. IDs 160 to 176 map stream 160 with the track's ID as
						// substream value; IDs 178 to 192 swap the roles. Every other ID,
						// including 177, takes the first form. For example, ID 165 gives
						// MapStreamId(160, ElementaryStream, 165, 0), while ID 180 gives
						// MapStreamId(180, ElementaryStream, 160, 0).
						if (streamId1 >= 160 && streamId1 < 177) {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						} else if (streamId1 >= 178 && streamId1 < 193) {
							result = streamMap1.MapStreamId(streamId1, MPEG2Program.ElementaryStream, 160, 0);
						} else {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						}
						break;
					}
				case 2: {
						result = demux.CreateOutputPin(mediaType1, pinName1, out audioPin1);
						DsUtils.FreeAMMediaType(mediaType1);
						CheckHr(result, "Unable to create pin");
						streamMap1 = (IMPEG2StreamIdMap)audioPin1;
						if (streamId1 >= 160 && streamId1 < 177) {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						} else if (streamId1 >= 178 && streamId1 < 193) {
							result = streamMap1.MapStreamId(streamId1, MPEG2Program.ElementaryStream, 160, 0);
						} else {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						}
						// The second pin follows the same pattern, with 161 as its fixed value in
						// the mapping.
						result = demux.CreateOutputPin(mediaType2, pinName2, out audioPin2);
						DsUtils.FreeAMMediaType(mediaType2);
						CheckHr(result, "Unable to create pin  ");
						streamMap2 = (IMPEG2StreamIdMap)audioPin2;
						// Same range rule as for the first pin, with 161 in place of 160: ID 170
						// maps as (161, 170), while ID 185 maps as (185, 161).
						if (streamId2 >= 160 && streamId2 < 177) {
							result = streamMap2.MapStreamId(161, MPEG2Program.ElementaryStream, streamId2, 0);
						} else if (streamId2 >= 178 && streamId2 < 193) {
							result = streamMap2.MapStreamId(streamId2, MPEG2Program.ElementaryStream, 161, 0);
						} else {
							result = streamMap2.MapStreamId(161, MPEG2Program.ElementaryStream, streamId2, 0);
						}
						break;
					}
				case 3: {
						result = demux.CreateOutputPin(mediaType1, pinName1, out audioPin1);
						DsUtils.FreeAMMediaType(mediaType1);
						CheckHr(result, "Unable to create pin");
						streamMap1 = (IMPEG2StreamIdMap)audioPin1;
						if (streamId1 >= 160 && streamId1 < 177) {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						} else if (streamId1 >= 178 && streamId1 < 193) {
							result = streamMap1.MapStreamId(streamId1, MPEG2Program.ElementaryStream, 160, 0);
						} else {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						}
						result = demux.CreateOutputPin(mediaType2, pinName2, out audioPin2);
						DsUtils.FreeAMMediaType(mediaType2);
						CheckHr(result, "Unable to create pin  ");
						streamMap2 = (IMPEG2StreamIdMap)audioPin2;
						if (streamId2 >= 160 && streamId2 < 177) {
							result = streamMap2.MapStreamId(161, MPEG2Program.ElementaryStream, streamId2, 0);
						} else if (streamId2 >= 178 && streamId2 < 193) {
							result = streamMap2.MapStreamId(streamId2, MPEG2Program.ElementaryStream, 161, 0);
						} else {
							result = streamMap2.MapStreamId(161, MPEG2Program.ElementaryStream, streamId2, 0);
						}
						// In the three-track case both types from the second CreateAudioMediaTypes
						// call are freed here, although only mediaType3 is used.
						result = demux.CreateOutputPin(mediaType3, pinName3, out audioPin3);
						DsUtils.FreeAMMediaType(mediaType3);
						DsUtils.FreeAMMediaType(mediaType4);
						CheckHr(result, "Unable to create pin c");
						streamMap3 = (IMPEG2StreamIdMap)audioPin3;
						// Same range rule with 162 as the fixed value; the fourth pin below uses
						// 163.
						if (streamId3 >= 160 && streamId3 < 177) {
							result = streamMap3.MapStreamId(162, MPEG2Program.ElementaryStream, streamId3, 0);
						} else if (streamId3 >= 178 && streamId3 < 193) {
							result = streamMap3.MapStreamId(streamId3, MPEG2Program.ElementaryStream, 162, 0);
						} else {
							result = streamMap3.MapStreamId(162, MPEG2Program.ElementaryStream, streamId3, 0);
						}
						break;
					}
				case 4: {
						result = demux.CreateOutputPin(mediaType1, pinName1, out audioPin1);
						DsUtils.FreeAMMediaType(mediaType1);
						CheckHr(result, "Unable to create pin");
						streamMap1 = (IMPEG2StreamIdMap)audioPin1;
						if (streamId1 >= 160 && streamId1 < 177) {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						} else if (streamId1 >= 178 && streamId1 < 193) {
							result = streamMap1.MapStreamId(streamId1, MPEG2Program.ElementaryStream, 160, 0);
						} else {
							result = streamMap1.MapStreamId(160, MPEG2Program.ElementaryStream, streamId1, 0);
						}
						result = demux.CreateOutputPin(mediaType2, pinName2, out audioPin2);
						DsUtils.FreeAMMediaType(mediaType2);
						CheckHr(result, "Unable to create pin  ");
						streamMap2 = (IMPEG2StreamIdMap)audioPin2;
						if (streamId2 >= 160 && streamId2 < 177) {
							result = streamMap2.MapStreamId(161, MPEG2Program.ElementaryStream, streamId2, 0);
						} else if (streamId2 >= 178 && streamId2 < 193) {
							result = streamMap2.MapStreamId(streamId2, MPEG2Program.ElementaryStream, 161, 0);
						} else {
							result = streamMap2.MapStreamId(161, MPEG2Program.ElementaryStream, streamId2, 0);
						}
						result = demux.CreateOutputPin(mediaType3, pinName3, out audioPin3);
						DsUtils.FreeAMMediaType(mediaType3);
						CheckHr(result, "Unable to create pin c");
						streamMap3 = (IMPEG2StreamIdMap)audioPin3;
						if (streamId3 >= 160 && streamId3 < 177) {
							result = streamMap3.MapStreamId(162, MPEG2Program.ElementaryStream, streamId3, 0);
						} else if (streamId3 >= 178 && streamId3 < 193) {
							result = streamMap3.MapStreamId(streamId3, MPEG2Program.ElementaryStream, 162, 0);
						} else {
							result = streamMap3.MapStreamId(162, MPEG2Program.ElementaryStream, streamId3, 0);
						}
						result = demux.CreateOutputPin(mediaType4, pinName4, out audioPin4);
						DsUtils.FreeAMMediaType(mediaType4);
						CheckHr(result, "Unable to create pin d");
						streamMap4 = (IMPEG2StreamIdMap)audioPin4;
						if (streamId4 >= 160 && streamId4 < 177) {
							result = streamMap4.MapStreamId(163, MPEG2Program.ElementaryStream, streamId4, 0);
						} else if (streamId4 >= 178 && streamId4 < 193) {
							result = streamMap4.MapStreamId(streamId4, MPEG2Program.ElementaryStream, 163, 0);
						} else {
							result = streamMap4.MapStreamId(163, MPEG2Program.ElementaryStream, streamId4, 0);
						}
						break;
					}
			}
			// The count is reset here so that it is rebuilt from the pins actually wired below,
			// one increment per non-null pin.
			AudioTrackCount = 0;
			// Joins the reader's first output pin to the demultiplexer's first input with no media
			// type given; any result other than 0 skips all the chain building and the method
			// returns false.
			result = graphBuilder.ConnectDirect(DsFindPin.ByDirection(sourceFilter, PinDirection.Output, 0), DsFindPin.ByDirection(demultiplexer, PinDirection.Input, 0), null);
			if (result == 0) {
				IBaseFilter decoder1 = null;
				// Any exception thrown while building the chains is caught and ignored, so success
				// stays false; filters already added by then are left in the graph, since this
				// method removes none of them.
				try {
					// DsError.ThrowExceptionForHR throws only for a failure HRESULT, so a success
					// code lets the build go on.
					result = graphBuilder.AddFilter(audioSwitch, "Audio Switch");
					DsError.ThrowExceptionForHR(result);
					// The output pin picked by FindOutputPin is connected to the audio switch's
					// first input before any decoder chain is built.
					result = graphBuilder.Connect(FindOutputPin(demultiplexer, "Could not get video pin"), DsFindPin.ByDirection(audioSwitch, PinDirection.Input, 0));
					CheckHr(result, "Could not render video pin");
					if (audioPin1 != null) {
						AudioTrackCount = AudioTrackCount + 1;
						// The decoder wrapper is chosen from PreferAudioDecoder; if its value
						// matches none of the three checks, decoder1 stays null.
						if (PreferAudioDecoder == AudioDecoder.MEDIAFOUNDATION) {
							decoder1 = new EVRPlayer.CMFWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.ACM) {
							decoder1 = new EVRPlayer.CACMWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.DMO) {
							decoder1 = new EVRPlayer.CDMOWrapper() as IBaseFilter;
						}
						
						result = graphBuilder.AddFilter(decoder1, "");
						CheckHr(result, "Audio decoder added");
						// The renderer is added before the demultiplexer pin is connected to the
						// decoder, so it is already in the graph when the grabber is later
						// connected to it.
						result = graphBuilder.AddFilter(audioRenderer1, "Audio NullRenderer");
						DsError.ThrowExceptionForHR(result);
						AMMediaType grabberType1 = null;
						// The result of this connection decides whether the decoder's output types
						// are examined below.
						result = graphBuilder.Connect(audioPin1, DsFindPin.ByDirection(decoder1, PinDirection.Input, 0));
						IPin decoderOutput1 = DsFindPin.ByDirection(decoder1, PinDirection.Output, 0);
						// The callback's buffer size is set from the shared buffersize field
						// before the grabber and its callback are wired.
						audioGrabberCallback1.Buffersize = buffersize;
						audioGrabber1 = new SampleGrabber() as ISampleGrabber;
						// The grabber gets a partial type: major type audio, WaveEx format and PCM
						// subtype, with no format block, so any sample rate or channel count that
						// matches those fields can connect.
						grabberType1 = new AMMediaType();
						grabberType1.majorType = MediaType.Audio;
						grabberType1.formatType = FormatType.WaveEx;
						grabberType1.subType = MediaSubType.PCM;
						// The decoder's output types are listed only when its input connected,
						// since a decoder's offered output types depend on its input. If
						// IEEE_FLOAT appears anywhere in the list, the grabber asks for float
						// instead of PCM; for example, a list of PCM then IEEE_FLOAT gives float,
						// while a list of PCM alone keeps PCM.
						if (result == 0) {
							AMMediaType[] types1 = new AMMediaType[1]{new AMMediaType()};
							decoderOutput1.EnumMediaTypes(out IEnumMediaTypes enumTypes1);
							if (enumTypes1 != null) {
								// Next returns 0 while it fetched one type, and stops at the end
								// of the list; each type that is not float is freed before the
								// next one is fetched.
								while (enumTypes1.Next(1, types1, IntPtr.Zero) == 0) {
									if (types1[0].subType == MediaSubType.IEEE_FLOAT) {
										grabberType1.subType = MediaSubType.IEEE_FLOAT;
										break;
									}
									DsUtils.FreeAMMediaType(types1[0]);
								}
								SafeRelease(enumTypes1);
							}
						}
						// The requested type must be set before the grabber is added and
						// connected, because it limits what the grabber's input pin accepts.
						result = audioGrabber1.SetMediaType(grabberType1);
						IBaseFilter grabberFilter1 = audioGrabber1 as IBaseFilter;
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = graphBuilder.AddFilter(grabberFilter1, "Grabber");
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						// Each setting runs only if the previous one returned 0: samples are
						// buffered, the grabber keeps running after the first sample, and a mode
						// of 1 makes ISampleGrabber deliver data through BufferCB.
						result = audioGrabber1.SetBufferSamples(true);
						if (result == 0) {
							result = audioGrabber1.SetOneShot(false);
						}
						if (result == 0) {
							result = audioGrabber1.SetCallback(audioGrabberCallback1, 1);
						}
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						// Freeing clears the requested type's format data, so the same object can
						// receive the connected type from GetConnectedMediaType below; it is freed
						// again after that.
						DsUtils.FreeAMMediaType(grabberType1);
						// Decoder output goes to the grabber, and the grabber output then goes to
						// the renderer.
						result = graphBuilder.Connect(decoderOutput1, DsFindPin.ByDirection(grabberFilter1, PinDirection.Input, 0));
						result = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter1, PinDirection.Output, 0), DsFindPin.ByDirection(audioRenderer1, PinDirection.Input, 0));
						// Only the grabber-to-renderer result is checked here; when it is 0, the
						// negotiated format is read.
						if (result == 0) {
							audioGrabber1.GetConnectedMediaType(grabberType1);
							// The connected format block is read as WaveFormatExtensible, and its
							// bit depth, subtype and subformat are copied to the callback so that
							// it can interpret the buffers it receives.
							DirectShowLib.WaveFormatExtensible format1 = Marshal.PtrToStructure(grabberType1.formatPtr, typeof(DirectShowLib.WaveFormatExtensible)) as DirectShowLib.WaveFormatExtensible;
							audioGrabberCallback1.bitpersample = format1.wBitsPerSample;
							audioGrabberCallback1.subType = grabberType1.subType;
							audioGrabberCallback1.subformat = format1.SubFormat;
						}
						DsUtils.FreeAMMediaType(grabberType1);
						// If the audio switch still has any unconnected pin after the first chain,
						// the user is told and that pin reference is released.
						IPin unconnectedPin1 = DsFindPin.ByConnectionStatus(audioSwitch, PinConnectedStatus.Unconnected, 0);
						if (unconnectedPin1 != null) {
							System.Windows.MessageBox.Show("Occouring conneted Error ");
							SafeRelease(unconnectedPin1);
						}
						// A renderer with no unconnected pin means its input got connected, and
						// only then is a track entry added.
						unconnectedPin1 = DsFindPin.ByConnectionStatus(audioRenderer1, PinConnectedStatus.Unconnected, 0);
						if (unconnectedPin1 == null) {
							// The entry's name depends on DefaultTrack. For example, a
							// DefaultTrack of "Vocalese main" gives an entry named "Vocalese" with
							// id 0 and sets CurrentAudioTrack to 0; any text without "Vocalese"
							// gives "Original" with id 0 and leaves CurrentAudioTrack unchanged.
							if (DefaultTrack.Contains("Vocalese")) {
								CurrentAudioTrack = 0;
								AudioStream track = new AudioStream();
								track.id = 0;
								track.language = 0;
								track.Name = "Vocalese";
								audioStreams.Add(track);
							} else {
								AudioStream track = new AudioStream();
								track.id = 0;
								track.language = 0;
								track.Name = "Original";
								audioStreams.Add(track);
							}
						} else {
							System.Windows.MessageBox.Show("Audio Pin not connected");
							SafeRelease(unconnectedPin1);
						}
					}
					// The second chain repeats the first one with its own renderer, grabber and
					// callback, but adds the renderer before the decoder.
					if (audioPin2 != null) {
						IBaseFilter decoder2 = null;
						AudioTrackCount = AudioTrackCount + 1;
						result = graphBuilder.AddFilter(audioRenderer2, "Audio NullRenderer2");
						CheckHr(result, "Could not render video pin");
						if (PreferAudioDecoder == AudioDecoder.MEDIAFOUNDATION) {
							decoder2 = new EVRPlayer.CMFWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.ACM) {
							decoder2 = new EVRPlayer.CACMWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.DMO) {
							decoder2 = new EVRPlayer.CDMOWrapper() as IBaseFilter;
						}
						result = graphBuilder.AddFilter(decoder2, "");
						CheckHr(result, "Audio decoder added");
						AMMediaType grabberType2 = null;
						// As with the first track, this result decides whether the second
						// decoder's outputs are searched for a float type.
						result = graphBuilder.Connect(audioPin2, DsFindPin.ByDirection(decoder2, PinDirection.Input, 0));
						IPin decoderOutput2 = DsFindPin.ByDirection(decoder2, PinDirection.Output, 0);
						audioGrabberCallback2.Buffersize = buffersize;
						audioGrabber2 = new SampleGrabber() as ISampleGrabber;
						grabberType2 = new AMMediaType();
						grabberType2.majorType = MediaType.Audio;
						grabberType2.formatType = FormatType.WaveEx;
						grabberType2.subType = MediaSubType.PCM;
						if (result == 0) {
							AMMediaType[] types2 = new AMMediaType[1]{new AMMediaType()};
							decoderOutput2.EnumMediaTypes(out IEnumMediaTypes enumTypes2);
							if (enumTypes2 != null) {
								while (enumTypes2.Next(1, types2, IntPtr.Zero) == 0) {
									if (types2[0].subType == MediaSubType.IEEE_FLOAT) {
										grabberType2.subType = MediaSubType.IEEE_FLOAT;
										break;
									}
									DsUtils.FreeAMMediaType(types2[0]);
								}
								SafeRelease(enumTypes2);
							}
						}
						result = audioGrabber2.SetMediaType(grabberType2);
						IBaseFilter grabberFilter2 = audioGrabber2 as IBaseFilter;
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = graphBuilder.AddFilter(grabberFilter2, "Grabber");
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = audioGrabber2.SetBufferSamples(true);
						if (result == 0) {
							result = audioGrabber2.SetOneShot(false);
						}
						if (result == 0) {
							result = audioGrabber2.SetCallback(audioGrabberCallback2, 1);
						}
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						DsUtils.FreeAMMediaType(grabberType2);
						result = graphBuilder.Connect(decoderOutput2, DsFindPin.ByDirection(grabberFilter2, PinDirection.Input, 0));
						result = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter2, PinDirection.Output, 0), DsFindPin.ByDirection(audioRenderer2, PinDirection.Input, 0));
						// The negotiated format is copied to the second callback only when its
						// grabber reached the renderer.
						if (result == 0) {
							audioGrabber2.GetConnectedMediaType(grabberType2);
							DirectShowLib.WaveFormatExtensible format2 = Marshal.PtrToStructure(grabberType2.formatPtr, typeof(DirectShowLib.WaveFormatExtensible)) as DirectShowLib.WaveFormatExtensible;
							audioGrabberCallback2.bitpersample = format2.wBitsPerSample;
							audioGrabberCallback2.subType = grabberType2.subType;
							audioGrabberCallback2.subformat = format2.SubFormat;
						}
						DsUtils.FreeAMMediaType(grabberType2);
						IPin unconnectedPin2 = DsFindPin.ByConnectionStatus(audioRenderer2, PinConnectedStatus.Unconnected, 0);
						// The second entry is added only when renderer 2 is connected and the
						// count shows the first pin was processed as well. If DefaultTrack
						// contains "Original", the entry is "Original" with id 2 and
						// CurrentAudioTrack becomes 1; otherwise it is "Vocalese" with id 3.
						if (unconnectedPin2 == null && AudioTrackCount > 1) {
							if (DefaultTrack.Contains("Original")) {
								CurrentAudioTrack = 1;
								AudioStream track = new AudioStream();
								track.id = 2;
								track.language = 0;
								track.Name = "Original";
								audioStreams.Add(track);
							} else {
								AudioStream track = new AudioStream();
								track.id = 3;
								track.language = 0;
								track.Name = "Vocalese";
								audioStreams.Add(track);
							}
						} else {
							SafeRelease(unconnectedPin2);
						}
					}
					// The third chain is built the same way as the first two but adds no entry to
					// audioStreams; it only raises AudioTrackCount.
					if (audioPin3 != null) {
						IBaseFilter decoder3 = null;
						AudioTrackCount = AudioTrackCount + 1;
						result = graphBuilder.AddFilter(audioRenderer3, "Audio NullRenderer3");
						CheckHr(result, "Could not render video pin");
						if (PreferAudioDecoder == AudioDecoder.MEDIAFOUNDATION) {
							decoder3 = new EVRPlayer.CMFWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.ACM) {
							decoder3 = new EVRPlayer.CACMWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.DMO) {
							decoder3 = new EVRPlayer.CDMOWrapper() as IBaseFilter;
						}
						result = graphBuilder.AddFilter(decoder3, "Audio Decoder C");
						CheckHr(result, "Audio decoder added");
						AMMediaType grabberType3 = null;
						result = graphBuilder.Connect(audioPin3, DsFindPin.ByDirection(decoder3, PinDirection.Input, 0));
						IPin decoderOutput3 = DsFindPin.ByDirection(decoder3, PinDirection.Output, 0);
						audioGrabberCallback3.Buffersize = buffersize;
						audioGrabber3 = new SampleGrabber() as ISampleGrabber;
						grabberType3 = new AMMediaType();
						grabberType3.majorType = MediaType.Audio;
						grabberType3.formatType = FormatType.WaveEx;
						grabberType3.subType = MediaSubType.PCM;
						if (result == 0) {
							AMMediaType[] types3 = new AMMediaType[1]{new AMMediaType()};
							decoderOutput3.EnumMediaTypes(out IEnumMediaTypes enumTypes3);
							if (enumTypes3 != null) {
								while (enumTypes3.Next(1, types3, IntPtr.Zero) == 0) {
									if (types3[0].subType == MediaSubType.IEEE_FLOAT) {
										grabberType3.subType = MediaSubType.IEEE_FLOAT;
										break;
									}
									DsUtils.FreeAMMediaType(types3[0]);
								}
								SafeRelease(enumTypes3);
							}
						}
						result = audioGrabber3.SetMediaType(grabberType3);
						IBaseFilter grabberFilter3 = audioGrabber3 as IBaseFilter;
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = graphBuilder.AddFilter(grabberFilter3, "Grabber");
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = audioGrabber3.SetBufferSamples(true);
						if (result == 0) {
							result = audioGrabber3.SetOneShot(false);
						}
						if (result == 0) {
							result = audioGrabber3.SetCallback(audioGrabberCallback3, 1);
						}
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						DsUtils.FreeAMMediaType(grabberType3);
						result = graphBuilder.Connect(decoderOutput3, DsFindPin.ByDirection(grabberFilter3, PinDirection.Input, 0));
						result = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter3, PinDirection.Output, 0), DsFindPin.ByDirection(audioRenderer3, PinDirection.Input, 0));
						if (result == 0) {
							audioGrabber3.GetConnectedMediaType(grabberType3);
							DirectShowLib.WaveFormatExtensible format3 = Marshal.PtrToStructure(grabberType3.formatPtr, typeof(DirectShowLib.WaveFormatExtensible)) as DirectShowLib.WaveFormatExtensible;
							audioGrabberCallback3.bitpersample = format3.wBitsPerSample;
							audioGrabberCallback3.subType = grabberType3.subType;
							audioGrabberCallback3.subformat = format3.SubFormat;
						}
						DsUtils.FreeAMMediaType(grabberType3);
						// The unconnected-pin check for the third renderer only releases the pin
						// and reports nothing.
						IPin unconnectedPin3 = DsFindPin.ByConnectionStatus(audioRenderer3, PinConnectedStatus.Unconnected, 0);
						if (unconnectedPin3 != null || AudioTrackCount <= 2) {
							SafeRelease(unconnectedPin3);
						}
					}
					// The fourth chain mirrors the third, again adding no entry to audioStreams.
					if (audioPin4 != null) {
						IBaseFilter decoder4 = null;
						AudioTrackCount = AudioTrackCount + 1;
						result = graphBuilder.AddFilter(audioRenderer4, "Audio NullRenderer4");
						CheckHr(result, "Could not render video pin");
						if (PreferAudioDecoder == AudioDecoder.MEDIAFOUNDATION) {
							decoder4 = new EVRPlayer.CMFWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.ACM) {
							decoder4 = new EVRPlayer.CACMWrapper() as IBaseFilter;
						}
						if (PreferAudioDecoder == AudioDecoder.DMO) {
							decoder4 = new EVRPlayer.CDMOWrapper() as IBaseFilter;
						}
						result = graphBuilder.AddFilter(decoder4, "Audio Decoder D");
						CheckHr(result, "Audio decoder added");
						AMMediaType grabberType4 = null;
						result = graphBuilder.Connect(audioPin4, DsFindPin.ByDirection(decoder4, PinDirection.Input, 0));
						IPin decoderOutput4 = DsFindPin.ByDirection(decoder4, PinDirection.Output, 0);
						audioGrabberCallback4.Buffersize = buffersize;
						audioGrabber4 = new SampleGrabber() as ISampleGrabber;
						grabberType4 = new AMMediaType();
						grabberType4.majorType = MediaType.Audio;
						grabberType4.formatType = FormatType.WaveEx;
						grabberType4.subType = MediaSubType.PCM;
						if (result == 0) {
							AMMediaType[] types4 = new AMMediaType[1]{new AMMediaType()};
							decoderOutput4.EnumMediaTypes(out IEnumMediaTypes enumTypes4);
							if (enumTypes4 != null) {
								while (enumTypes4.Next(1, types4, IntPtr.Zero) == 0) {
									if (types4[0].subType == MediaSubType.IEEE_FLOAT) {
										grabberType4.subType = MediaSubType.IEEE_FLOAT;
										break;
									}
									DsUtils.FreeAMMediaType(types4[0]);
								}
								SafeRelease(enumTypes4);
							}
						}
						result = audioGrabber4.SetMediaType(grabberType4);
						IBaseFilter grabberFilter4 = audioGrabber4 as IBaseFilter;
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = graphBuilder.AddFilter(grabberFilter4, "Grabber");
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						result = audioGrabber4.SetBufferSamples(true);
						if (result == 0) {
							result = audioGrabber4.SetOneShot(false);
						}
						if (result == 0) {
							result = audioGrabber4.SetCallback(audioGrabberCallback4, 1);
						}
						if (result < 0) {
							Marshal.ThrowExceptionForHR(result);
						}
						DsUtils.FreeAMMediaType(grabberType4);
						result = graphBuilder.Connect(decoderOutput4, DsFindPin.ByDirection(grabberFilter4, PinDirection.Input, 0));
						result = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter4, PinDirection.Output, 0), DsFindPin.ByDirection(audioRenderer4, PinDirection.Input, 0));
						if (result == 0) {
							audioGrabber4.GetConnectedMediaType(grabberType4);
							DirectShowLib.WaveFormatExtensible format4 = Marshal.PtrToStructure(grabberType4.formatPtr, typeof(DirectShowLib.WaveFormatExtensible)) as DirectShowLib.WaveFormatExtensible;
							audioGrabberCallback4.bitpersample = format4.wBitsPerSample;
							audioGrabberCallback4.subType = grabberType4.subType;
							audioGrabberCallback4.subformat = format4.SubFormat;
						}
						DsUtils.FreeAMMediaType(grabberType4);
						IPin unconnectedPin4 = DsFindPin.ByConnectionStatus(audioRenderer2, PinConnectedStatus.Unconnected, 0);
						if (unconnectedPin4 != null || AudioTrackCount <= 3) {
							SafeRelease(unconnectedPin4);
						}
					}
					// Reached only when every step above runs without an exception, whatever
					// result codes the individual Connect calls returned.
					success = true;
				} catch (Exception) {
				}
			}
			// False covers a failed source-to-demultiplexer connection and any exception thrown
			// inside the try block.
			return success;
		}
	}
}
