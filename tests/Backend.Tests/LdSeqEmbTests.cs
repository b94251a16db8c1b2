/*
 * Exercises LdSeqEmb's import of a record keyed by seven fields. Insert stores the freight value,
 * update changes only that value, and after the delete no row with the shipment number remains.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdSeqEmbTests
  {
    // A line in the layout that LdSeqEmb.IncluiDados reads: the seven key fields, then the freight.
    static string Linha(string Frete)
    {
      // The key widths are 9, 3, 5, 16, 5, 10 and 12, so the freight starts at position 60 and is
      // zero-padded to 12. "1.2345" loads back with all four decimal places.
      return "000060001" + "601" + "6S".PadRight(5) + "6NF0001".PadRight(16) + "00007" + "6PED01".PadRight(10)
        + "CLIENTE6".PadRight(12) + Frete.PadLeft(12, '0');
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      LdSeqEmb Seq = new LdSeqEmb();
      Assert.True(Seq.IncluiDados(Teste.Linha("I", Linha("1.2345")), Teste.Banco), Seq.Erro.Count > 0 ? Seq.Erro[0].ToString() : "");

      LdSeqEmb Lida = new LdSeqEmb { NrEmbarque = 60001, Sequencia = 7, CodEstabel = "601", Serie = "6S", NrNotaFis = "6NF0001", NrPedCli = "6PED01", NomeAbrev = "CLIENTE6" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal((60001, 7, "601", "6S", "6NF0001", "6PED01", "CLIENTE6", 1.2345m), (Lida.NrEmbarque, Lida.Sequencia, Lida.CodEstabel, Lida.Serie, Lida.NrNotaFis, Lida.NrPedCli, Lida.NomeAbrev, Lida.VlrFreteKG));

      Assert.True(Seq.IncluiDados(Teste.Linha("A", Linha("98.5")), Teste.Banco), Seq.Erro.Count > 0 ? Seq.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(98.5m, Lida.VlrFreteKG);

      Assert.True(Seq.IncluiDados(Teste.Linha("D", Linha("0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_seq_emb WHERE NrEmbarque=60001").Rows);
    }
  }
}
