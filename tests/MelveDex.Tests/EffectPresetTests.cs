namespace MelveDex.Tests;
using System.IO;
using A;
using Xunit;

// The presets the player saves for its VST effects at close and loads back at start (.fxp, through the table's magics).
public class EffectPresetTests
{
    [Fact]
    public void ParameterPresetReadsBackWithItsHeader()
    {
        string path = Path.GetTempFileName();
        try
        {
            FXP saved = new FXP { ChunkMagic = VO.AB(12997), FxMagic = VO.AB(13196), Version = 1, FxID = "Dly1", FxVersion = 1200, ParameterCount = 3, Name = "Echo", Parameters = new[] { 0.25f, 1f, 0f } };
            saved.WriteFile(path);
            Assert.Equal(new FileInfo(path).Length - 8, saved.ByteSize);
            FXP read = new FXP();
            read.ReadFile(path);
            Assert.Equal((VO.AB(12997), VO.AB(13196), "Dly1", 1200, "Echo"), (read.ChunkMagic, read.FxMagic, read.FxID, read.FxVersion, read.Name));
            Assert.Equal(saved.Parameters, read.Parameters);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ChunkPresetKeepsItsDataAndBankChunkSkipsTheReservedBytes()
    {
        string path = Path.GetTempFileName();
        try
        {
            byte[] data = { 1, 2, 3, 250 };
            new FXP { ChunkMagic = VO.AB(12997), FxMagic = VO.AB(13187), FxID = "Vcdr", ProgramCount = 1, Name = "Robot", ChunkData = data }.WriteFile(path);
            FXP program = new FXP();
            program.ReadFile(path);
            Assert.Equal((1, "Robot", 4), (program.ProgramCount, program.Name, program.ChunkSize));
            Assert.Equal(data, program.ChunkData);

            new FXP { ChunkMagic = VO.AB(12997), FxMagic = VO.AB(13178), FxID = "Vcdr", ProgramCount = 8, ChunkData = data }.WriteFile(path);
            FXP bank = new FXP();
            bank.ReadFile(path);
            Assert.Equal(8, bank.ProgramCount);
            Assert.Equal(data, bank.ChunkData);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
