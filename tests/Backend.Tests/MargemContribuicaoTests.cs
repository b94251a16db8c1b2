/*
 * Tests MargemContribuicao through its direct Incluir, Localizar, Modificar, Pesquisa and Excluir
 * methods against ldp_margem_contribuicao_temp. Chave builds a fresh instance holding only the
 * seven-field key, so each read starts from an object with no values of its own. The update
 * changes one amount, sets fields left unset at insert and moves the date. It then checks that an
 * untouched amount survived.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class MargemContribuicaoTests
  {
    // An instance set to the test's key: site, invoice, series, invoice sequence, item, operation, sequence.
    static MargemContribuicao Chave()
    {
      // Every call returns a new object, so edits made on one instance never reach the next
      // lookup.
      return new MargemContribuicao { CodEstabel = "601", NrNotaFis = "6NF0001", Serie = "6S", NrSeqFat = 10, ItCodigo = "6IT-MC", NatOperacao = "5102", Sequencia = 1 };
    }

    [Fact]
    public void IncluiAlteraPesquisaEExclui()
    {
      MargemContribuicao Margem = Chave();
      Margem.RecLiquida = 1000.5m; Margem.Cpv = 400.25m; Margem.Frete = 30m; Margem.Df = 1.5m;
      Margem.CodEmitente = 60001; Margem.CodCanal = 61; Margem.CodSetor = 66; Margem.DtEmisNota = new DateTime(2026, 3, 5);
      Assert.True(Margem.Incluir(Teste.Banco));

      MargemContribuicao Lida = Chave();
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("601", "6NF0001", "6S", 10, "6IT-MC", "5102", 1), (Lida.CodEstabel, Lida.NrNotaFis, Lida.Serie, Lida.NrSeqFat, Lida.ItCodigo, Lida.NatOperacao, Lida.Sequencia));
      Assert.Equal((1000.5m, 400.25m, 30m, 1.5m, 60001, 61, 66, new DateTime(2026, 3, 5)), (Lida.RecLiquida, Lida.Cpv, Lida.Frete, Lida.Df, Lida.CodEmitente, Lida.CodCanal, Lida.CodSetor, Lida.DtEmisNota));

      Lida.RecLiquida = 2000m; Lida.Comissao = 12.75m; Lida.CodRegiao = 63; Lida.DtEmisNota = new DateTime(2026, 12, 31);
      Assert.True(Lida.Modificar(Teste.Banco));
      MargemContribuicao Alterada = Chave();
      Assert.True(Alterada.Localizar(Teste.Banco));
      // Cpv was loaded by Localizar and not edited, so 400.25 here shows Modificar kept it while
      // writing the other changes.
      Assert.Equal((2000m, 12.75m, 63, new DateTime(2026, 12, 31), 400.25m), (Alterada.RecLiquida, Alterada.Comissao, Alterada.CodRegiao, Alterada.DtEmisNota, Alterada.Cpv));

      MargemContribuicao Busca = new MargemContribuicao();
      // Pesquisa takes five of the seven key fields. The operation nature and sequence are not
      // passed.
      Assert.Single(Busca.Pesquisa("601", "6NF0001", "6S", 10, "6IT-MC", Teste.Banco).Tables[0].Rows);

      Assert.True(Chave().Excluir(Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_margem_contribuicao_temp WHERE NrNotaFis='6NF0001'").Rows);
    }
  }
}
