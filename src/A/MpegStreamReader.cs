/*
 * Opens an MPEG file at construction and, on Analyze, fills Pack with pack-level facts and a
 * ten-slot Streams array with one entry per kind of stream start code it meets, then closes the
 * file. Analyze runs three passes in a fixed order. ReadPackHeader reads the first pack and the
 * start codes after it. ScanStreams samples the first megabyte for stream codes. ReadDuration
 * walks timing codes and may lower Pack.DurationSeconds. Every byte is read through two cached
 * 8192-byte windows, one starting at the asked position and one ending at it, so the searches can
 * jump around the file. StreamIndex is the shared cursor: the header readers write into
 * Streams[StreamIndex], and ScanStreams moves it on after most stream kinds.
 */
using System;
using System.IO;

namespace A
{
	/// <summary>
	/// Owns the FileStream and BinaryReader opened in the constructor. Dispose or Close releases
	/// them, and Analyze closes them itself when it finishes, so an instance can be analyzed once.
	/// </summary>
	internal sealed class MpegStreamReader : IDisposable
	{
		/// <summary>
		/// Stream id bytes that ScanStreams compares with the byte three past a sampled zero byte;
		/// StreamInfo.StreamId maps stream types back to three of them.
		/// </summary>
		private const byte PaddingStreamId = 190;

		private const byte VideoStreamId = 224;

		private const byte AudioStreamId = 192;

		private const byte SecondAudioStreamId = 193;

		private const byte PrivateStreamId = 189;

		private const byte SystemHeaderId = 187;

		/// <summary>
		/// ReadTimestamp and ReadExtendedTimestamp multiply the top three bits by this and by
		/// 16384, that is by 2^30, which places them above the 30 lower bits.
		/// </summary>
		private const double TimestampScale = 65536d;

		/// <summary>
		/// Timestamps are counted in ticks of this rate, so dividing by it gives seconds; for
		/// example 900000 ticks give 10 s.
		/// </summary>
		private const uint ClockFrequency = 90000u;

		/// <summary>
		/// Size of each read window and of both byte buffers that Analyze allocates.
		/// </summary>
		private const int BufferSize = 8192;

		/// <summary>
		/// Builds the lookup tables first, so they exist even when the file is missing. It then
		/// opens the file, allowing other readers but no writers.
		/// </summary>
		public MpegStreamReader(string path)
		{
			// Indexed as [(int)ChromaFormat - 420, SystemCode - 1, frame rate code]. The cast
			// truncates, so 420 gives row 0 and both 422 and 422.2 give row 2.
			int[,,] frameRates = new int[4, 4, 32];
			this.frameRateTable = frameRates;
			int[,] bitRates = new int[4, 16];
			this.bitRateTable = bitRates;
			// frame rate codes 1-8: 23.976, 24, 25, 29.97, 30, 50, 59.94 and 60 frames a second, rounded to whole frames;
			// bit rate codes 1-14: the MPEG-1 audio layer II rates in kbit/s; the other codes stay 0 and are refused
			int[] rates = new int[] { 0, 24, 24, 25, 30, 30, 50, 60, 60 };
			int[] kbits = new int[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384, 0 };
			// Every row and system gets the same rates. Frame rate codes 9 to 31 stay 0, so
			// ReadSequenceHeader rejects them because it refuses a zero FrameRate.
			for (int row = 0; row < 4; row++)
			{
				for (int code = 0; code < 16; code++)
				{
					bitRates[row, code] = kbits[code];
					// The code < rates.Length test limits the frame rate entries to codes 0 to 8,
					// while the bit rate entries above cover all 16 codes.
					for (int system = 0; system < 4 && code < rates.Length; system++)
					{
						frameRates[row, system, code] = rates[code];
					}
				}
			}
			// Indexed by the two low bits of a pack header byte, so only indexes 0 to 3 can be
			// chosen.
			this.aspectRatios = new double[]
			{
				0.0,
				1.5,
				-1.5,
				0.75,
				0.46875
			};
			// Indexed by a three-bit field (0 to 7). ReadPackHeader uses "Unknown scheme" for
			// indexes 5 to 7.
			this.videoStandards = new string[]
			{
				"NTSC",
				"PAL",
				"SECAM",
				"MPAL",
				"D-MAC"
			};
			this.ChannelTypes = new string[]
			{
				"Broadcast channel",
				"Cable channel",
				"Satellite channel",
				"MDS (wireless) channel"
			};
			this.audioCodings = new string[]
			{
				"None",
				"16-bit ADPCM",
				"Unknown scheme",
				"14-bit non-linear PCM"
			};
			// extensionMode picks the header layout in SkipPacketHeader; 0 selects the flag-driven
			// branch.
			this.extensionMode = 0;
			// For a missing file, stream and reader stay null. Analyze then returns at once and
			// Dispose does nothing.
			if (!File.Exists(path))
			{
				return;
			}
			this.StreamCount = 0;
			this.stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			this.reader = new BinaryReader(this.stream);
		}

		/// <summary>
		/// Nulls each field after releasing it, so a second call does nothing. It also drops Pack
		/// and Streams, so callers must read the results before calling Close.
		/// </summary>
		public void Dispose()
		{
			if (this.reader != null)
			{
				this.reader.Dispose();
			}
			this.reader = null;
			if (this.stream != null)
			{
				this.stream.Dispose();
			}
			this.stream = null;
			this.Pack = null;
			this.Streams = null;
		}

		/// <summary>
		/// The order is needed. ReadPackHeader creates the Pack values, ScanStreams fills the
		/// slots, and ReadDuration compares its end time against the Pack.DurationSeconds that
		/// ReadPackHeader set.
		/// </summary>
		public void Analyze()
		{
			if (this.reader == null)
			{
				return;
			}
			// The window buffers are created only here, so ReadForward and ReadBackward must not
			// run before Analyze.
			this.backBuffer = new byte[BufferSize];
			this.forwardBuffer = new byte[BufferSize];
			this.fileLength = this.stream.Length;
			this.Pack = new MpegStreamReader.PackInfo();
			this.Streams = new MpegStreamReader.StreamInfo[10]; // ScanStreams moves on up to 9 times (video, audio and header kinds)
			this.Streams[0] = new MpegStreamReader.StreamInfo();
			this.Streams[1] = new MpegStreamReader.StreamInfo();
			this.Streams[2] = new MpegStreamReader.StreamInfo();
			this.Streams[3] = new MpegStreamReader.StreamInfo();
			// Every slot gets an object, so header readers can write into Streams[StreamIndex]
			// without null checks.
			for (int slot = 4; slot < this.Streams.Length; slot++)
			{
				this.Streams[slot] = new MpegStreamReader.StreamInfo();
			}
			this.ReadPackHeader(0);
			this.ScanStreams();
			this.reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			this.ReadDuration(0);
			// Closes the reader and stream but leaves both fields set, so the file can no longer
			// be read through this instance.
			this.reader.Close();
			this.stream.Close();
		}

		/// <summary>
		/// Keeps a window ending at position. The window is reloaded when position lies outside
		/// [backStart, backEnd) and starts 1020 bytes earlier, clamped at 0. Example: position 5000
		/// loads from 3980, so the reads for 4999 down to 3980 come from the cache. Because
		/// backStart and backEnd both start at 0, the first call always loads.
		/// </summary>
		private byte ReadBackward(int position)
		{
			int start = 0;
			if (position >= this.backEnd || position < this.backStart)
			{
				start = position - 1024 + 4;
				if (start < 0)
				{
					start = 0;
				}
				this.backStart = start;
				this.backEnd = position;
				this.reader.BaseStream.Seek((long)start, SeekOrigin.Begin);
				this.reader.Read(this.backBuffer, 0, this.backBuffer.Length);
			}
			return this.backBuffer[position - this.backStart];
		}

		/// <summary>
		/// Keeps a window starting at position, with forwardEnd clamped to the file length. A
		/// position outside [forwardStart, forwardEnd) seeks and refills 8192 bytes from there.
		/// </summary>
		private byte ReadForward(int position)
		{
			int end = 0;
			if (position >= this.forwardEnd || position < this.forwardStart)
			{
				end = position + BufferSize;
				if ((long)end > this.fileLength)
				{
					end = (int)this.fileLength;
				}
				this.forwardStart = position;
				this.forwardEnd = end;
				this.reader.BaseStream.Seek((long)position, SeekOrigin.Begin);
				this.reader.Read(this.forwardBuffer, 0, this.forwardBuffer.Length);
			}
			return this.forwardBuffer[position - this.forwardStart];
		}

		/// <summary>
		/// Big-endian 16-bit read; for example bytes 0x12 0x34 give 18 * 256 + 52 = 4660.
		/// </summary>
		private int ReadWord(int position)
		{
			return this.ReadForward(position) * 256 + this.ReadForward(position + 1);
		}

		/// <summary>
		/// Linear scan from byte 0 for 00 00 01 followed by code. It returns the offset of the
		/// first 00, or false with position 0. The fileLength - 3 bound keeps i + 3 inside the
		/// file.
		/// </summary>
		private bool FindStartCode(out int position, byte code)
		{
			position = 0;
			for (int i = 0; i < this.fileLength - 3; i += 1)
			{
				if (this.ReadForward(i) == 0)
				{
					if (this.ReadForward(i + 1) == 0)
					{
						if (this.ReadForward(i + 2) == 1)
						{
							if (this.ReadForward(i + 3) == code)
							{
								position = i;
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Walks downward from position. Offset 0 is never tested, so a return of 0 means no match.
		/// Callers pass fileLength - 4 so that i + 3 is the last byte.
		/// </summary>
		private int FindStartCodeBackward(int position, byte code)
		{
			for (int i = position; i > 0; i -= 1)
			{
				if (this.ReadBackward(i) == 0)
				{
					if (this.ReadBackward(i + 1) == 0)
					{
						if (this.ReadBackward(i + 2) == 1)
						{
							if (this.ReadBackward(i + 3) == code)
							{
								return i;
							}
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Same search as the overload above, but it begins at start.
		/// </summary>
		private bool FindStartCode(out int position, byte code, int start)
		{
			position = 0;
			for (int i = start; i < this.fileLength - 3; i += 1)
			{
				if (this.ReadForward(i) == 0)
				{
					if (this.ReadForward(i + 1) == 0)
					{
						if (this.ReadForward(i + 2) == 1)
						{
							if (this.ReadForward(i + 3) == code)
							{
								position = i;
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// First checks that any 00 00 01 prefix exists at or after position and returns -1 if none
		/// does. It then searches for the specific code, also from position.
		/// </summary>
		private int FindStartCodeFrom(int position, byte code)
		{
			int found = position;
			for (; position >= 0 && position < this.fileLength - 4; position += 8)
			{
				found = this.FindPrefix(position);
				if (found == -1)
				{
					return -1;
				}
				if (this.FindStartCode(out found, code, position))
				{
					return found;
				}
				// The loop body runs at most once, so the += 8 step is never taken.
				break; // FindStartCode has searched on to the end of the file
			}
			return -1;
		}

		/// <summary>
		/// Returns the offset of the next 00 00 01 at or after position and sets code to the byte
		/// that follows it. A prefix found at offset 0, or no prefix at all, returns 0 and leaves
		/// code unchanged. The returned offset can equal position, so callers must step past it.
		/// </summary>
		private int NextStartCode(int position, ref byte code)
		{
			int found = this.FindPrefix(position);
			if (found > 0)
			{
				code = this.ReadForward(found + 3);
				return found;
			}
			return 0;
		}

		/// <summary>
		/// The bound fileLength - 6 means a prefix in the last six bytes is not found.
		/// </summary>
		private int FindPrefix(int position)
		{
			for (int i = position; i < this.fileLength - 6; i += 1)
			{
				if (this.ReadForward(i) == 0)
				{
					if (this.ReadForward(i + 1) == 0)
					{
						if (this.ReadForward(i + 2) == 1)
						{
							return i;
						}
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// The position argument is replaced by the search result. The method starts at the first
		/// start code 179 and walks following start codes until none is left or one of 183, 186 or
		/// 185 appears.
		/// </summary>
		private void ReadDuration(int position)
		{
			bool scanning = true;
			byte code = 0;
			if (this.FindStartCode(out position, 179))
			{
				int offset = 0;
				byte streamType = 0;
				while (scanning)
				{
					position = this.NextStartCode(position, ref code);
					if (position == 0 || code == 183 || code == 186 || code == 185)
					{
						break;
					}
					// Code 182 jumps by the 16-bit value stored 4 bytes after the prefix; 184
					// reads the group time and steps 7; 178 is handled below; any other code steps
					// 6.
					if (code == 182)
					{
						position += this.ReadWord(position + 4);
					}
					else if (code == 184)
					{
						this.ReadGroupTime(position + 4);
						position += 7;
					}
					else if (code != 178)
					{
						position += 6;
					}
					else
					{
						// The offset is chosen from byte +5 of the first code-32 extension after
						// position. If bit 64 is set, the offset is 0. Otherwise, a high nibble of
						// 2 gives 1 plus the low nibble, and anything else gives 7. Example: 0x25
						// gives 1 + 5 = 6. If no extension is found, the offset keeps its earlier
						// value, which starts at 0.
						int extensionPosition = this.FindStartCodeFrom(position, 32);
						if (extensionPosition != -1)
						{
							if ((this.ReadForward(extensionPosition + 5) & 64) == 64)
							{
								offset = 0;
							}
							else if ((this.ReadForward(extensionPosition + 5) & 240) == 32)
							{
								offset = 1 + (this.ReadForward(extensionPosition + 5) & 15);
							}
							else
							{
								offset = 7;
							}
						}
						streamType = this.ReadForward(position + 4);
						if (this.ReadForward(position + 5) == 30)
						{
							streamType = 195;
						}
						if (this.ReadForward(position + 5) == 60)
						{
							streamType = 27;
						}
						if (this.ReadForward(position + 5) == 53)
						{
							streamType = 7;
						}
						// The test reduces to streamType == 7. That holds when byte +5 is 53, or
						// when byte +4 is 7 and byte +5 is neither 30 nor 60. Only then is
						// startTime read, from offset bytes before the prefix.
						if (streamType != 195 && streamType != 27 && streamType == 7)
						{
							if (offset == 0)
							{
								this.startTime = this.ReadTimestamp(position - offset);
								this.hasExtendedTimestamps = false;
							}
							else
							{
								this.startTime = this.ReadExtendedTimestamp(position - offset);
								this.hasExtendedTimestamps = true;
							}
						}
						position += 8;
					}
				}
			}
			// If no code 185 is found, the backward search returns 0 and the timestamp bytes are
			// read from offset 4 of the file.
			int endPosition = this.FindStartCodeBackward((int)this.fileLength - 4, 185);
			double endTime;
			// The two low bits of the byte after the code choose the format. If both are set, the
			// plain layout at +4 is used. Otherwise the extended layout is read at +5 when the
			// byte masked with 252 equals 20 or an earlier start time used the extended layout,
			// and at +4 in all other cases.
			if ((this.ReadForward(endPosition + 4) & 3) == 3)
			{
				endTime = this.ReadTimestamp(endPosition + 4);
			}
			else
			{
				endPosition = this.FindStartCodeBackward((int)this.fileLength - 4, 185);
				if ((this.ReadForward(endPosition + 4) & 252) == 20 || this.hasExtendedTimestamps)
				{
					endPosition = this.FindStartCodeBackward((int)this.fileLength - 4, 185);
					endTime = this.ReadExtendedTimestamp(endPosition + 5);
				}
				else
				{
					endTime = this.ReadExtendedTimestamp(endPosition + 4);
				}
			}
			endTime -= this.startTime;
			// The duration is lowered only when the estimate from ReadPackHeader is above 5 s and
			// larger than the measured span. Example: an estimate of 120 s with a span of 95 s
			// becomes 95. An infinite estimate caused by a zero MuxRate is also lowered here.
			if (this.Pack.DurationSeconds > 5.0 && this.Pack.DurationSeconds > endTime)
			{
				this.Pack.DurationSeconds = endTime;
			}
		}

		/// <summary>
		/// Adds the three high bits, scaled by 2^30, to a lower value assembled from bytes 0 to 4,
		/// then divides by 90000. Example: high 1 and low 0 give 1073741824 / 90000, about 11930.46
		/// s.
		/// </summary>
		private double ReadTimestamp(int position)
		{
			byte high = (byte)(this.ReadForward(position) >> 3 & 7);
			uint low = (uint)((this.ReadForward(position) >> 0 & 3) << 28);
			low |= (uint)this.ReadForward(position + 1) << 20;
			low |= (uint)(this.ReadForward(position + 2) >> 3 << 15);
			low |= (uint)this.ReadForward(position + 3) << 5;
			low |= (uint)(this.ReadForward(position + 4) >> 3);
			double seconds = (double)(high * TimestampScale * 16384.0);
			seconds += low;
			seconds /= ClockFrequency;
			return seconds;
		}

		/// <summary>
		/// Like ReadTimestamp, but it takes two separate bits from byte 0 and two bit groups from
		/// byte 2. It also assembles a 9-bit extension, and the only thing that extension decides
		/// is which branch runs; both branches divide by 90000.
		/// </summary>
		private double ReadExtendedTimestamp(int position)
		{
			byte high = (byte)((this.ReadForward(position) & 56) >> 3);
			uint low = (uint)((this.ReadForward(position) & 2) >> 1 << 29);
			low |= (uint)((this.ReadForward(position) & 1) << 28);
			low |= (uint)this.ReadForward(position + 1) << 20;
			low |= (uint)((this.ReadForward(position + 2) & 248) << 12);
			low |= (uint)((this.ReadForward(position + 2) & 3) << 13);
			low |= (uint)this.ReadForward(position + 3) << 5;
			low |= (uint)(this.ReadForward(position + 4) >> 3);
			uint extension = (uint)((this.ReadForward(position + 4) & 3) << 7);
			extension |= (uint)(this.ReadForward(position + 5) >> 1);
			double seconds = (double)(high * TimestampScale * 16384.0);
			seconds += low;
			if (extension == 0U)
			{
				seconds /= ClockFrequency;
			}
			else
			{
				seconds /= 90000.0;
			}
			return seconds;
		}

		/// <summary>
		/// When byte 0 has both bits 160 set, the 18-bit value comes from bytes 1 to 3; otherwise
		/// it comes from the low 6 bits of byte 3 and bytes 4 and 5. Example: bytes 0x01 0x02 0xC0
		/// give 1024 + 8 + 3 = 1035. The multiply and divide by 27 leave that value unchanged.
		/// </summary>
		private void ReadGroupTime(int position)
		{
			int value = 0;
			if ((this.ReadForward(position) & 160) == 160)
			{
				value = this.ReadForward(position + 1) << 10;
				value |= this.ReadForward(position + 2) << 2;
				value |= this.ReadForward(position + 3) >> 6;
			}
			else
			{
				value = (this.ReadForward(position + 3) & 63) << 10;
				value |= this.ReadForward(position + 4) << 2;
				value |= this.ReadForward(position + 5) >> 6;
			}
			value *= 27;
			this.Pack.GroupTime = (double)(value * 1.0 / 27.0);
		}

		/// <summary>
		/// Samples one byte every 2048 bytes, from offset 0 up to and including 1 MiB. A zero byte
		/// makes the byte three further on be read as a code, without checking the two bytes
		/// between. A sampled byte of 183, 184, 185 or 186 takes the sequence header path. Only the
		/// first sighting of each kind is recorded.
		/// </summary>
		public void ScanStreams()
		{
			int scan = 0;
			this.headerFound = false;
			bool hasVideoA = false;
			bool hasVideoB = false;
			bool hasVideoC = false;
			bool hasVideoD = false;
			bool hasPrivate = false;
			bool hasAudio = false;
			bool hasSecondAudio = false;
			bool hasPadding = false;
			bool hasHeaderA = false;
			bool hasHeaderB = false;
			bool hasHeaderC = false;
			bool hasHeaderD = false;
			this.StreamIndex = 0;
			int position = 0;
			int code = 0;
			while (position <= 1048576)
			{
				scan = this.ReadForward(position);
				if (scan == 0)
				{
					code = this.ReadForward(position + 3);
					if (code == 176)
					{
						if (!hasVideoA)
						{
							hasVideoA = true;
							this.ReadVideoHeader(position);
							// Post-increment tags the same slot that ReadVideoHeader has just
							// filled and then moves StreamIndex on.
							this.Streams[this.StreamIndex++].StreamType = 2;
							this.StreamCount += 1;
						}
					}
					else if (code == 177)
					{
						if (!hasVideoB)
						{
							hasVideoB = true;
							this.ReadVideoHeader(position);
							this.Streams[this.StreamIndex++].StreamType = 3;
							this.StreamCount += 1;
						}
					}
					else if (code == 178)
					{
						if (!hasVideoC)
						{
							hasVideoC = true;
							this.ReadVideoHeader(position);
							this.Streams[this.StreamIndex++].StreamType = 4;
							this.StreamCount += 1;
						}
					}
					else if (code == 179)
					{
						if (!hasVideoD)
						{
							hasVideoD = true;
							// Type 5 is written without moving StreamIndex on, so the next stream
							// found reuses and retags this slot. The same holds for padding (134)
							// and for code 186 below.
							this.Streams[this.StreamIndex].StreamType = 5;
							this.ReadVideoHeader(position);
							this.StreamCount += 1;
						}
					}
					else
					{
						code = this.ReadForward(position + 3);
						if (code == PrivateStreamId)
						{
							if (!hasPrivate)
							{
								this.ReadAudioHeader(position);
								this.Streams[this.StreamIndex++].StreamType = 130;
								hasPrivate = true;
								this.StreamCount += 1;
							}
						}
						else if (code == AudioStreamId)
						{
							if (!hasAudio)
							{
								this.ReadAudioHeader(position);
								this.Streams[this.StreamIndex++].StreamType = 132;
								hasAudio = true;
								this.StreamCount += 1;
							}
						}
						else if (code == SecondAudioStreamId)
						{
							if (!hasSecondAudio)
							{
								this.ReadAudioHeader(position);
								this.Streams[this.StreamIndex++].StreamType = 133;
								hasSecondAudio = true;
								this.StreamCount += 1;
							}
						}
						else if (code == PaddingStreamId && !hasPadding)
						{
							this.ReadAudioHeader(position);
							this.Streams[this.StreamIndex].StreamType = 134;
							hasPadding = true;
							this.StreamCount += 1;
						}
					}
				}
				else if (scan == 183)
				{
					if (!hasHeaderA)
					{
						scan = position;
						// If the header does not read at the sampled offset, the code walks byte
						// by byte toward 256 bytes before the end. It tests each byte equal to 183
						// whose byte three further on, masked with 222, equals 160, and stops once
						// headerFound is set. The slot is tagged whether or not a header was read.
						if (!this.ReadSequenceHeader(scan))
						{
							this.headerFound = false;
							for (; scan < this.fileLength - 256 && !this.headerFound; scan += 1)
							{
								if (this.ReadForward(scan) == 183)
								{
									if ((this.ReadForward(scan + 3) & 222) == 160)
									{
										if (this.ReadSequenceHeader(scan))
										{
											this.headerFound = true;
										}
									}
								}
							}
						}
						this.Streams[this.StreamIndex++].StreamType = 181;
						hasHeaderA = true;
						this.StreamCount += 1;
					}
				}
				else if (scan == 184)
				{
					if (!hasHeaderB)
					{
						scan = position;
						if (!this.ReadSequenceHeader(scan))
						{
							this.headerFound = false;
							for (; scan < this.fileLength - 256 && !this.headerFound; scan += 1)
							{
								if (this.ReadForward(scan) == 184)
								{
									if ((this.ReadForward(scan + 3) & 222) == 160)
									{
										if (this.ReadSequenceHeader(scan))
										{
											this.headerFound = true;
										}
									}
								}
							}
						}
						this.Streams[this.StreamIndex++].StreamType = 182;
						hasHeaderB = true;
						this.StreamCount += 1;
					}
				}
				else if (scan == 185)
				{
					if (!hasHeaderC)
					{
						scan = position;
						if (!this.ReadSequenceHeader(scan))
						{
							this.headerFound = false;
							for (; scan < this.fileLength - 256 && !this.headerFound; scan += 1)
							{
								// This branch, entered for a sampled 185, looks for bytes equal to
								// 183 during its fallback walk.
								if (this.ReadForward(scan) == 183)
								{
									if ((this.ReadForward(scan + 3) & 222) == 160)
									{
										if (this.ReadSequenceHeader(scan))
										{
											this.headerFound = true;
										}
									}
								}
							}
						}
						this.Streams[this.StreamIndex++].StreamType = 183;
						hasHeaderC = true;
						this.StreamCount += 1;
					}
				}
				else if (scan == 186 && !hasHeaderD)
				{
					this.Streams[this.StreamIndex].StreamType = 184;
					scan = position;
					if (!this.ReadSequenceHeader(scan))
					{
						this.headerFound = false;
						for (; scan < this.fileLength - 256 && !this.headerFound; scan += 1)
						{
							if (this.ReadForward(scan) == 184)
							{
								if ((this.ReadForward(scan + 3) & 222) == 160)
								{
									if (this.ReadSequenceHeader(scan))
									{
										this.headerFound = true;
									}
								}
							}
						}
					}
					hasHeaderD = true;
					this.StreamCount += 1;
				}
				// Leaves the loop once all four video codes 176 to 179 have been seen.
				if (hasVideoA)
				{
					if (hasVideoB)
					{
						if (hasVideoC)
						{
							if (hasVideoD)
							{
								break;
							}
						}
					}
				}
				// Ends the scan once the private, both audio and padding ids have all been seen.
				if (hasPrivate)
				{
					if (hasAudio)
					{
						if (hasSecondAudio)
						{
							if (hasPadding)
							{
								return;
							}
						}
					}
				}
				position += 2048;
			}
		}

		/// <summary>
		/// Starts 5 bytes past position and stops at the second of two consecutive zero bytes. It
		/// then reads the byte 4 further on. For example, 0x25 gives BitRate 4 and FrameRate 113.
		/// It always returns false.
		/// </summary>
		private bool ReadVideoHeader(int position)
		{
			bool result = false;
			position += 5;
			int value = this.ReadForward(position);
			while (true)
			{
				if (value == 0)
				{
					position += 1;
					value = this.ReadForward(position);
					if (value != 0)
					{
						continue;
					}
					break;
				}
				position += 1;
				value = this.ReadForward(position);
			}
			value = this.ReadForward(position + 4);
			uint high = (uint)(value >> 4 & 15);
			int low = value & 15;
			switch (high)
			{
			case 0U:
				this.Streams[this.StreamIndex].BitRate = 2;
				break;
			case 1U:
				this.Streams[this.StreamIndex].BitRate = 3;
				break;
			case 2U:
				this.Streams[this.StreamIndex].BitRate = 4;
				break;
			default:
				this.Streams[this.StreamIndex].BitRate = 16;
				break;
			}
			switch (low)
			{
			case 0:
			case 1:
				this.Streams[this.StreamIndex].FrameRate = 111;
				break;
			case 2:
			case 3:
				this.Streams[this.StreamIndex].FrameRate = 112;
				break;
			case 4:
			case 5:
				this.Streams[this.StreamIndex].FrameRate = 113;
				break;
			case 6:
			case 7:
				this.Streams[this.StreamIndex].FrameRate = 114;
				break;
			case 8:
			case 9:
				this.Streams[this.StreamIndex].FrameRate = 115;
				break;
			case 10:
			case 11:
				this.Streams[this.StreamIndex].FrameRate = 116;
				break;
			case 12:
			case 13:
				this.Streams[this.StreamIndex].FrameRate = 117;
				break;
			case 14:
			case 15:
				this.Streams[this.StreamIndex].FrameRate = 118;
				break;
			case 16:
			case 17:
				this.Streams[this.StreamIndex].FrameRate = 119;
				break;
			}
			return result;
		}

		/// <summary>
		/// Byte +4 supplies the top two bits (FrameRate 131 to 134), bits 5 and 4 (BitRate 130 to
		/// 132) and the low nibble plus one (Channels). In byte +5, level / 10 is integer division.
		/// Example: 0x35 gives profile 3 and level 5, so Weight is 2^(7 - 3) = 16.
		/// </summary>
		private bool ReadAudioHeader(int position)
		{
			bool result = false;
			int value = this.ReadForward(position + 4);
			int layer = value >> 6;
			int mode = (value & 48) >> 4;
			int channels = value & 15;
			if (layer == 0)
			{
				this.Streams[this.StreamIndex].FrameRate = 131;
			}
			else if (layer == 1)
			{
				this.Streams[this.StreamIndex].FrameRate = 132;
			}
			else if (layer == 2)
			{
				this.Streams[this.StreamIndex].FrameRate = 133;
			}
			else
			{
				this.Streams[this.StreamIndex].FrameRate = 134;
			}
			if (mode == 0)
			{
				this.Streams[this.StreamIndex].BitRate = 130;
			}
			else if (mode == 1)
			{
				this.Streams[this.StreamIndex].BitRate = 131;
			}
			else
			{
				this.Streams[this.StreamIndex].BitRate = 132;
			}
			this.Streams[this.StreamIndex].Channels = channels + 1;
			value = this.ReadForward(position + 5);
			int profile = (value & 112) >> 4;
			int level = value & 15;
			this.Streams[this.StreamIndex].Weight = Math.Pow(2.0, (double)(7 - (profile + level / 10)));
			return result;
		}

		/// <summary>
		/// Byte 0 must be 183 or 184, with the top bit of byte 1 set; 184 marks the extended form.
		/// Any rejection returns false but leaves the fields already written in the slot.
		/// </summary>
		private bool ReadSequenceHeader(int position)
		{
			this.headerFound = false;
			bool extended = false;
			if (this.ReadForward(position) != 183 || (this.ReadForward(position + 1) & 128) != 128)
			{
				if (this.ReadForward(position) != 184 || (this.ReadForward(position + 1) & 128) != 128)
				{
					return false;
				}
				extended = true;
			}
			// Bit 16 of byte 2 gives 420 for the plain form and rejects the extended form. When
			// the bit is clear, the result is 422, or 422.2 for the extended form.
			if (Convert.ToBoolean(this.ReadForward(position + 2) & 16))
			{
				if (!extended)
				{
					this.Streams[this.StreamIndex].ChromaFormat = 420.0;
				}
				else
				{
					return false;
				}
			}
			else if (!extended)
			{
				this.Streams[this.StreamIndex].ChromaFormat = 422.0;
			}
			else
			{
				this.Streams[this.StreamIndex].ChromaFormat = 422.20000000000005;
			}
			this.Streams[this.StreamIndex].SystemCode = (this.ReadForward(position + 3) & 240) >> 4;
			// Only system codes 1 to 3 pass. Any other value is stored as 0 and rejected, which
			// keeps SystemCode - 1 inside the table.
			switch (this.Streams[this.StreamIndex].SystemCode)
			{
			case 0:
				this.Streams[this.StreamIndex].SystemCode = 0;
				return false;
			case 1:
				this.Streams[this.StreamIndex].SystemCode = 1;
				break;
			case 2:
				this.Streams[this.StreamIndex].SystemCode = 2;
				break;
			case 3:
				this.Streams[this.StreamIndex].SystemCode = 3;
				break;
			default:
				this.Streams[this.StreamIndex].SystemCode = 0;
				return false;
			}
			this.Streams[this.StreamIndex].TransmissionWrap = Convert.ToBoolean(this.ReadForward(position + 3) & 4);
			// The frame rate code is 0 to 31 and the bit rate code is masked to 0 to 31. Codes of
			// 16 or more are rejected so that they fit the 16-entry bit rate table.
			int frameRateCode = this.ReadForward(position + 4) >> 3;
			int bitRateCode = (this.ReadForward(position + 5) & 248) >> 3;
			if (bitRateCode >= 16)
			{
				return false;
			}
			if (frameRateCode == 31)
			{
				return false;
			}
			this.Streams[this.StreamIndex].FrameRate = this.frameRateTable[(int)this.Streams[this.StreamIndex].ChromaFormat - 420, this.Streams[this.StreamIndex].SystemCode - 1, frameRateCode];
			// Example: FrameRate 25 gives ScaledRate 25 * 8 / 5 = 40. The check below needs a
			// ScaledRate above 4, so FrameRate must be at least 3.
			this.Streams[this.StreamIndex].ScaledRate = (float)(this.Streams[this.StreamIndex].FrameRate * 8 / 5.0);
			this.Streams[this.StreamIndex].BitRate = this.bitRateTable[(int)this.Streams[this.StreamIndex].ChromaFormat - 420, bitRateCode];
			if (this.Streams[this.StreamIndex].FrameRate <= 0 || this.Streams[this.StreamIndex].ScaledRate <= 4f || this.Streams[this.StreamIndex].BitRate <= 0)
			{
				return false;
			}
			if (Convert.ToBoolean(this.ReadForward(position + 11) & 1))
			{
				this.Streams[this.StreamIndex].OddField = true;
			}
			else
			{
				this.Streams[this.StreamIndex].OddField = false;
			}
			this.Streams[this.StreamIndex].FieldCount = this.ReadForward(position + 11) >> 1;
			if (Convert.ToBoolean(this.ReadForward(position + 12) & 64))
			{
				this.Streams[this.StreamIndex].TopFieldFirst = true;
			}
			else
			{
				this.Streams[this.StreamIndex].TopFieldFirst = false;
			}
			if (Convert.ToBoolean(this.ReadForward(position + 12) & 128))
			{
				this.Streams[this.StreamIndex].RepeatField = true;
			}
			else
			{
				this.Streams[this.StreamIndex].RepeatField = false;
			}
			this.Streams[this.StreamIndex].VerticalSize = this.ReadForward(position + 13) & 248;
			if (this.Streams[this.StreamIndex].ChromaFormat == 420.0)
			{
				if (this.Streams[this.StreamIndex].SystemCode == 2)
				{
					// Integer arithmetic; for example FrameRate 25, BitRate 64 and OddField set
					// give 262 * 25 / 64 = 102, plus 3, for 105.
					this.Streams[this.StreamIndex].LineCount = 262 * this.Streams[this.StreamIndex].FrameRate / this.Streams[this.StreamIndex].BitRate + 3 * Convert.ToInt32(this.Streams[this.StreamIndex].OddField);
				}
				else
				{
					this.Streams[this.StreamIndex].LineCount = 256 * this.Streams[this.StreamIndex].FrameRate / this.Streams[this.StreamIndex].BitRate + Convert.ToInt32(this.Streams[this.StreamIndex].OddField);
				}
			}
			else if (this.Streams[this.StreamIndex].ChromaFormat == 422.0)
			{
				if (this.Streams[this.StreamIndex].SystemCode == 2)
				{
					this.Streams[this.StreamIndex].LineCount = 624 * this.Streams[this.StreamIndex].FrameRate / this.Streams[this.StreamIndex].BitRate + 6 * Convert.ToInt32(this.Streams[this.StreamIndex].OddField);
				}
				else
				{
					this.Streams[this.StreamIndex].LineCount = 608 * this.Streams[this.StreamIndex].FrameRate / this.Streams[this.StreamIndex].BitRate + Convert.ToInt32(this.Streams[this.StreamIndex].OddField);
				}
			}
			else
			{
				return false;
			}
			if (this.Streams[this.StreamIndex].TransmissionWrap)
			{
				this.Streams[this.StreamIndex].LineCount += 5;
			}
			// Example: a 1,000,000-byte file at FrameRate 25 gives 1e9 / 25 * 8 = 320,000,000.
			this.Streams[this.StreamIndex].Duration = this.fileLength * 1000.0 / this.Streams[this.StreamIndex].FrameRate * 8.0;
			this.headerFound = true;
			return this.headerFound;
		}

		/// <summary>
		/// The position argument is replaced by the first start code 186. If there is none, Pack
		/// keeps its defaults and the name strings stay null. The method returns true either way.
		/// </summary>
		private bool ReadPackHeader(int position)
		{
			bool found = false;
			if (this.FindStartCode(out position, 186))
			{
				found = true;
			}
			if (found)
			{
				position += 3;
				// ClockBase is the top nine bits of the 16 bits starting at the code byte.
				// ClockExtension is the low nine bits of the next 16 bits.
				this.Pack.ClockBase = this.ReadWord(position) >> 7;
				this.Pack.ClockExtension = this.ReadWord(position + 2) & 511;
				position += 4;
				int aspectIndex = this.ReadForward(position) & 3;
				if (aspectIndex > 4)
				{
					this.Pack.AspectRatio = 0.0;
				}
				else
				{
					this.Pack.AspectRatio = this.aspectRatios[aspectIndex];
				}
				this.Pack.MediaTypeIndex = (this.ReadForward(position) & 28) >> 2;
				if (this.Pack.MediaTypeIndex <= 4)
				{
					this.Pack.MediaType = this.videoStandards[this.Pack.MediaTypeIndex];
				}
				else
				{
					this.Pack.MediaType = "Unknown scheme";
				}
				position += 1;
				this.Pack.MuxRate = this.ReadWord(position);
				this.Pack.MuxRate <<= 9;
				byte lowBit = this.ReadForward(position + 2);
				lowBit = (byte)(lowBit >> 7);
				this.Pack.MuxRate |= lowBit;
				// Example: MuxRate 4000 gives 4000 * 50 / 8 = 25000, so a 10,000,000-byte file is
				// estimated at 400 s. The division is done in double, so a MuxRate of 0 gives
				// infinity rather than an exception.
				this.Pack.DurationSeconds = this.fileLength / (this.Pack.MuxRate * 50 / 8.0);
				byte code = 184;
				while (true)
				{
					// Walks start codes until NextStartCode returns 0 or 1, or code 179 appears.
					// Code 1 is handed to ReadExtension. Each step moves 4 bytes past the prefix
					// so that the same code is not found again.
					position = this.NextStartCode(position, ref code);
					if (position <= 1 || code == 179)
					{
						break;
					}
					byte startCode = this.ReadForward(position + 3);
					if (startCode == 1)
					{
						this.ReadExtension(position);
					}
					position += 4;
				}
				// CompressionScheme and AudioCoding keep 0 unless an extension sets them, so the
				// names default to "Custom definition" and "None".
				switch (this.Pack.CompressionScheme)
				{
				case 0:
					this.Pack.CompressionSchemeName = "Custom definition";
					break;
				case 1:
					this.Pack.CompressionSchemeName = "PERFECT_RECALL";
					break;
				case 2:
					this.Pack.CompressionSchemeName = "JPEG";
					break;
				default:
					this.Pack.CompressionSchemeName = "Unknown scheme";
					break;
				}
				switch (this.Pack.AudioCoding)
				{
				case 0:
					this.Pack.AudioCodingName = "None";
					break;
				case 1:
					this.Pack.AudioCodingName = "16-bit ADPCM";
					break;
				case 2:
					this.Pack.AudioCodingName = "12-bit non-linear PCM";
					break;
				case 3:
					this.Pack.AudioCodingName = "14-bit non-linear PCM";
					break;
				case 4:
					this.Pack.AudioCodingName = "24-bit PCM";
					break;
				case 5:
					this.Pack.AudioCodingName = "20-bit ADPCM";
					break;
				default:
					this.Pack.AudioCodingName = "Unknown scheme";
					break;
				}
			}
			return true;
		}

		/// <summary>
		/// Splits seconds into hours, minutes and remaining seconds, and drops leading zero units.
		/// Example: 3725.5 gives "01:02:5.50".
		/// </summary>
		private string FormatTime(double seconds)
		{
			int hours = (int)(seconds / 3600.0);
			int minutes = (int)(seconds / 60.0 - (double)(hours * 60));
			double rest = seconds - (double)(60 * minutes) - (double)(3600 * hours);
			if (hours != 0)
			{
				return string.Format("{0:D02}:{1:D02}:{2:F02}", hours, minutes, rest);
			}
			if (minutes != 0)
			{
				return string.Format("{0:D02}:{1:F02}", minutes, rest);
			}
			return string.Format("{0:F02}", rest);
		}

		/// <summary>
		/// Reads the file in 4-byte steps from offset 0, so only prefixes at offsets divisible by 4
		/// are counted. It uses the reader directly, so it must run before Analyze closes the
		/// stream.
		/// </summary>
		private void CountPictures()
		{
			byte[] buffer = new byte[4];
			this.reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			while (this.reader.Read(buffer, 0, 4) != 0)
			{
				if (buffer[0] == 0)
				{
					if (buffer[1] == 0 && buffer[2] == 1 && buffer[3] == 0)
					{
						this.Pack.PictureCount += 1;
					}
				}
			}
		}

		/// <summary>
		/// Same aligned 4-byte scan as CountPictures, but it counts code 186 into PackCount.
		/// </summary>
		private void CountPacks()
		{
			byte[] buffer = new byte[4];
			this.reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			while (this.reader.Read(buffer, 0, 4) != 0)
			{
				if (buffer[0] == 0)
				{
					if (buffer[1] == 0 && buffer[2] == 1 && buffer[3] == 186)
					{
						this.Pack.PackCount += 1;
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on the top three bits of the byte 3 past the given offset: 4 goes to the
		/// sequence reader and 5 to the audio reader; other values are ignored.
		/// </summary>
		private void ReadExtension(int position)
		{
			position += 3;
			int kind = this.ReadForward(position) >> 5;
			switch (kind)
			{
			case 4:
				this.ReadSequenceExtension(position);
				break;
			case 5:
				this.ReadAudioExtension(position);
				break;
			}
		}

		/// <summary>
		/// Sets extensionMode to 0 and takes CompressionScheme from bits 3 and 2 of the next byte
		/// (0 to 3). Value 3 maps to "Unknown scheme".
		/// </summary>
		private void ReadSequenceExtension(int position)
		{
			this.extensionMode = 0;
			this.Pack.ExtensionFlag = 1;
			this.Pack.CompressionScheme = (this.ReadForward(position + 1) & 12) >> 2;
		}

		/// <summary>
		/// Bits 4 to 2 give 0 to 7; values 6 and 7 map to "Unknown scheme".
		/// </summary>
		private void ReadAudioExtension(int position)
		{
			this.Pack.AudioCoding = (this.ReadForward(position) & 28) >> 2;
		}

		/// <summary>
		/// In mode 0 it moves 4 bytes, then keeps stepping 4 while the byte has any of bits 6 to 3
		/// set. A set top bit adds 5, and then a top-two-bit pattern of 10 adds 8, any other
		/// pattern adds 4. In mode 1 it skips 4 plus the length byte at +3; for example length 10
		/// returns position + 14.
		/// </summary>
		private int SkipPacketHeader(int position)
		{
			byte value = 0;
			if (this.extensionMode == 0)
			{
				position += 4;
				value = this.ReadForward(position);
				for (; Convert.ToBoolean(value & 120); value = this.ReadForward(position += 4))
				{
				}
				if ((value & 128) == 128)
				{
					position += 5;
				}
				value = this.ReadForward(position);
				if ((value & 192) == 128)
				{
					position += 8;
				}
				else if ((value & 192) == 64)
				{
					position += 4;
				}
				else
				{
					position += 4;
				}
				return position;
			}
			if (this.extensionMode == 1)
			{
				return position + 4 + this.ReadForward(position + 3);
			}
			return position + 4;
		}

		private void Log(string message)
		{
			// Writes only when Verbose is set.
			if (this.Verbose)
			{
				Console.WriteLine(message);
			}
		}

		private int[,,] frameRateTable;

		private int[,] bitRateTable;

		private double[] aspectRatios;

		private string[] videoStandards;

		public string[] ChannelTypes;

		private string[] audioCodings;

		/// <summary>
		/// Null before Analyze and after Dispose.
		/// </summary>
		public MpegStreamReader.PackInfo Pack;

		/// <summary>
		/// Ten slots after Analyze. A slot's meaning depends on StreamType, because video, audio
		/// and sequence readers store different codes in FrameRate and BitRate.
		/// </summary>
		public MpegStreamReader.StreamInfo[] Streams;

		public bool Verbose;

		private int extensionMode;

		/// <summary>
		/// Set by Analyze; bounds every search and clamps the forward window.
		/// </summary>
		private long fileLength;

		/// <summary>
		/// Set by ReadDuration from the first qualifying code 178 and subtracted from the end
		/// timestamp.
		/// </summary>
		private double startTime;

		/// <summary>
		/// Makes the end-time read use the extended layout even when the end byte test alone would
		/// not.
		/// </summary>
		private bool hasExtendedTimestamps;

		private byte[] backBuffer;

		private byte[] forwardBuffer;

		private FileStream stream;

		private BinaryReader reader;

		/// <summary>
		/// Next slot to fill; the header readers write into Streams[StreamIndex] before ScanStreams
		/// moves it on.
		/// </summary>
		public int StreamIndex;

		/// <summary>
		/// Counts every first sighting, including the kinds that reuse a slot, so it can exceed the
		/// number of tagged slots.
		/// </summary>
		public int StreamCount;

		// the player reads the reader as "MpegStreamReader": Parse/Close and the audio streams only
		public void Parse()
		{
			this.Analyze();
		}

		public void Close()
		{
			this.Dispose();
		}

		public MpegStreamReader.StreamInfo[] AudioStreams
		{
			get
			{
				// Builds a new array on each call from slots typed 130 to 133, so padding (134) is
				// left out. Before Analyze or after Dispose it returns an empty array.
				return this.Streams == null ? new MpegStreamReader.StreamInfo[0] : Array.FindAll(this.Streams, s => s != null && s.StreamType >= 130 && s.StreamType <= 133);
			}
		}

		public int AudioStreamCount
		{
			get
			{
				return this.AudioStreams.Length;
			}
		}

		/// <summary>
		/// [backStart, backEnd) and [forwardStart, forwardEnd) are the cached ranges tested by
		/// ReadBackward and ReadForward.
		/// </summary>
		private int backStart;

		private int backEnd;

		private int forwardStart;

		private int forwardEnd;

		/// <summary>
		/// Set true only when ReadSequenceHeader accepts a header, and read by the fallback walks
		/// in ScanStreams.
		/// </summary>
		private bool headerFound;

		/// <summary>
		/// Filled by ReadPackHeader, ReadDuration and ReadGroupTime. PackCount and PictureCount
		/// change only through CountPacks and CountPictures.
		/// </summary>
		internal sealed class PackInfo
		{
			public int PackCount;

			public int ClockExtension;

			public int ClockBase;

			public double AspectRatio;

			public int MediaTypeIndex;

			public string MediaType;

			public int MuxRate;

			public double DurationSeconds;

			public double GroupTime;

			public int CompressionScheme;

			public string CompressionSchemeName;

			public int AudioCoding;

			public string AudioCodingName;

			public int PictureCount;

			public int ExtensionFlag = 0;
		}

		/// <summary>
		/// One entry per stream kind found by ScanStreams. StreamType records the kind: 2 to 5 for
		/// video codes, 130 to 134 for stream ids and 181 to 184 for sequence headers.
		/// </summary>
		internal sealed class StreamInfo
		{
			public int StreamType;

			public double ChromaFormat;

			public int SystemCode;

			public bool TransmissionWrap;

			public int FrameRate;

			public float ScaledRate;

			public int BitRate;

			public bool OddField;

			public int FieldCount;

			public int Reserved;

			public bool TopFieldFirst;

			public int VerticalSize;

			public bool RepeatField;

			public int LineCount;

			public int Channels;

			public double Weight;

			public double Duration;

			public int Spare;

			public int StreamId
			{
				get
				{
					// 130 maps to 189 and 132 to 192. Every other type, including padding or an
					// untagged slot, maps to 193.
					return this.StreamType == 130 ? PrivateStreamId : (this.StreamType == 132 ? AudioStreamId : SecondAudioStreamId);
				}
			}
		}
	}
}
