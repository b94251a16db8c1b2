/*
 * Tests OrdemCompra's import and validation rules and Requisicao's long-narrative import, each
 * against the test database. OrdemCompra is checked field by field after an insert and an update.
 * It is also checked for a truncated line, for Modificar without a prior Localizar, and for a
 * duplicate Incluir. Every test deletes its own rows at the end.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class OrdemCompraTests
  {
    // A line in the layout that OrdemCompra.IncluiDados reads.
    static string Linha(int Numero, string ItCodigo, string Preco, string Data, string Desc)
    {
      // The fixed widths add up to 183 characters; constant segments supply NumPedido 4567,
      // QtSolic 10.5, Situacao 2, QtAcumRec 3.25, Empresa 1, CodCondPag 30 and CodEmitente 12345.
      return Numero.ToString("D9") + ItCodigo.PadRight(16) + "000004567" + Preco.PadLeft(13, '0')
        + "0000000010.50" + "02" + "0000000003.25" + "01" + "001" + "ALM" + "030"
        + "1.1.01".PadRight(17) + Data + Desc.PadRight(60) + "0000012345";
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      OrdemCompra Ordem = new OrdemCompra();
      Assert.True(Ordem.IncluiDados(Teste.Linha("I", Linha(910001, "IT-01", "125.5", "05/03/2026", "Parafuso")), Teste.Banco), Ordem.Erro.Count > 0 ? Ordem.Erro[0].ToString() : "");

      OrdemCompra Lida = new OrdemCompra { NumeroOrdem = 910001 };
      Assert.True(Lida.Localizar(Teste.Banco));
      // The price "125.5" is zero-padded to 13 characters and read back as 125.5.
      Assert.Equal(("IT-01", 4567, 125.5m, 10.5m, 2, 3.25m, 1), (Lida.ItCodigo, Lida.NumPedido, Lida.PrecoFornec, Lida.QtSolic, Lida.Situacao, Lida.QtAcumRec, Lida.Empresa));
      Assert.Equal(("001", "ALM", 30, "1.1.01", new DateTime(2026, 3, 5), "Parafuso", 12345), (Lida.CodEstabCtr, Lida.DepAlmoxar, Lida.CodCondPag, Lida.ContaContabil, Lida.DataEmissao, Lida.DescItem, Lida.CodEmitente));

      Assert.True(Ordem.IncluiDados(Teste.Linha("A", Linha(910001, "IT-02", "99", "31/12/2026", "Porca")), Teste.Banco));
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("IT-02", 99m, new DateTime(2026, 12, 31), "Porca"), (Lida.ItCodigo, Lida.PrecoFornec, Lida.DataEmissao, Lida.DescItem));

      Assert.True(Ordem.IncluiDados(Teste.Linha("D", Linha(910001, "", "0", "01/01/2026", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ordem_compra WHERE NumeroOrdem=910001").Rows);
    }
    [Fact]
    public void RecusaLinhaCurtaModificarSemLocalizarEDuplicada()
    {
      OrdemCompra Ordem = new OrdemCompra();
      // Cutting the 183-character line to 150 ends it inside the description field, so the import
      // fails, an error starting with Ext-OrdemCompra.IncluiDados is recorded, and no row is
      // written.
      Assert.False(Ordem.IncluiDados(Teste.Linha("I", Linha(910002, "IT-03", "1", "05/03/2026", "X").Substring(0, 150)), Teste.Banco));
      Assert.Contains(Ordem.Erro.ToArray(), e => e.ToString().StartsWith("Ext-OrdemCompra.IncluiDados"));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ordem_compra WHERE NumeroOrdem=910002").Rows);

      OrdemCompra Nova = new OrdemCompra { NumeroOrdem = 910002 };
      Assert.False(Nova.Modificar(Teste.Banco));
      // Modificar on an instance that never ran Localizar is refused with this exact message as
      // the first entry in Erro.
      Assert.Equal("OrdemCompra.Validar: O Metodo Localizar deve ser executado antes do Modificar", Nova.Erro[0]);

      Assert.True(Nova.Incluir(Teste.Banco));
      // A second Incluir with the same order number fails with "ja cadastrado"; Excluir then
      // removes the row the first Incluir wrote.
      Assert.False(Nova.Incluir(Teste.Banco));
      Assert.Contains("ja cadastrado", Nova.Erro[0].ToString());
      Assert.True(Nova.Excluir(Teste.Banco));
    }
  }

  public class RequisicaoTests
  {
    [Fact]
    public void ImportaAlteraEExclui()
    {
      Requisicao Requisicao = new Requisicao();
      // The 10-digit request number is followed by a 1990-character narrative; the trailing "Z"
      // checks that the last character survives the round trip.
      string Narrativa = "Compra de material ".PadRight(1989, '.') + "Z";
      Assert.True(Requisicao.IncluiDados(Teste.Linha("I", "0000910003" + Narrativa), Teste.Banco));
      Requisicao Lida = new Requisicao { NrRequisicao = 910003 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(Narrativa, Lida.Narrativa);

      // The new narrative is padded to the full 1990 characters, and the read-back expects it
      // without the trailing spaces.
      Assert.True(Requisicao.IncluiDados(Teste.Linha("A", "0000910003" + "Outra narrativa".PadRight(1990)), Teste.Banco));
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Outra narrativa", Lida.Narrativa);

      Assert.True(Requisicao.IncluiDados(Teste.Linha("D", "0000910003"), Teste.Banco));
      // After the D line, Localizar returns false because the row no longer exists.
      Assert.False(Lida.Localizar(Teste.Banco));
    }
  }
}
