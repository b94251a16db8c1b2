/*
 * Runs SaldoTerc through insert, update and delete lines, reading the row back after each step by
 * its seven-part key. It then checks that a record too short for the key is refused and reported
 * through Erro. The fields parsed from the fixed-width text, including zero-padded decimals and
 * dd/MM/yyyy dates, are compared with typed values.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class SaldoTercTests
  {
    // A line in the layout that SaldoTerc.IncluiDados reads: the seven-field key (series 7S,
    // document 7000001, supplier 70001, nature 7NAT, item 7IT01, reference 7REF, sequence 7),
    // then the data fields.
    static string Linha(string Lote, string Valor, string Quantidade, string DtRetorno)
    {
      // The key takes 42 characters, and the data follows in fixed widths: "1500.5" is left-padded
      // to "00001500.5", and "0000100.00" is read back as QtdIni 100 on the assertions further
      // down.
      return "7S   " + "7000001" + "070001" + "7NAT  " + "7IT01 " + "7REF    " + "0007"
        + "T" + Lote.PadRight(10) + "7E1" + "7LOC-01".PadRight(10) + "7DP" + "03" + "070002" + "01"
        + Valor.PadLeft(10, '0') + Quantidade.PadLeft(10, '0') + "0000100.00" + DtRetorno;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      SaldoTerc Saldo = new SaldoTerc();
      Assert.True(Saldo.IncluiDados(Teste.Linha("I", Linha("7LOTE-A", "1500.5", "12.25", "05/03/2026")), Teste.Banco), Saldo.Erro.Count > 0 ? Saldo.Erro[0].ToString() : "");

      SaldoTerc Lido = new SaldoTerc { SerieDocto = "7S", NroDocto = "7000001", CodEmitente = 70001, NatOperacao = "7NAT", ItCodigo = "7IT01", CodRefer = "7REF", Sequencia = 7 };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal(("T", "7LOTE-A", "7E1", "7LOC-01", "7DP", 3, 70002, 1), (Lido.Tipo, Lido.Lote, Lido.CodEstabel, Lido.CodLocaliz, Lido.CodDepos, Lido.TipoSalTerc, Lido.NrOrdProd, Lido.TipoValor));
      // The date text "05/03/2026" must come back as 5 March 2026, so the field is read day first.
      Assert.Equal((1500.5m, 12.25m, 100m, new DateTime(2026, 3, 5)), (Lido.Valor, Lido.Quantidade, Lido.QtdIni, Lido.DtRetorno));

      Assert.True(Saldo.IncluiDados(Teste.Linha("A", Linha("7LOTE-B", "99", "3.5", "31/12/2026")), Teste.Banco), Saldo.Erro.Count > 0 ? Saldo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("7LOTE-B", 99m, 3.5m, new DateTime(2026, 12, 31)), (Lido.Lote, Lido.Valor, Lido.Quantidade, Lido.DtRetorno));

      // The delete line blanks the lot and zeros the amounts, and the check queries only series
      // and document number.
      Assert.True(Saldo.IncluiDados(Teste.Linha("D", Linha("", "0", "0", "01/01/2026")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_saldo_terc WHERE SerieDocto='7S' AND NroDocto='7000001'").Rows);

      // A record too short for the key is refused through Erro, which holds its message alone.
      Assert.False(Saldo.IncluiDados(Teste.Linha("I", ""), Teste.Banco));
      // Refusing twice on the same instance lets Assert.Single also show that the first refusal's
      // message does not remain in Erro.
      Assert.False(Saldo.IncluiDados(Teste.Linha("I", ""), Teste.Banco));
      Assert.StartsWith("SaldoTerc.IncluiDados: ", Assert.Single(Saldo.Erro).ToString());
    }
  }
}
