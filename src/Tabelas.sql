-- The local tables that the classes of namespace Tabelas keep, one per class, named exactly as the
-- classes write them. Text columns are as wide as their field in the interface file; decimals are
-- DECIMAL(19,4); flags sent as "True"/"False" are VARCHAR(5). Loaded by banco.sh.

-- Tabelas.cs: OrdemCompra
CREATE TABLE IF NOT EXISTS ldp_ordem_compra (
  NumeroOrdem INT NOT NULL PRIMARY KEY,
  NumPedido INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  PrecoFornec DECIMAL(19,4) NOT NULL,
  QtSolic DECIMAL(19,4) NOT NULL,
  Situacao INT NOT NULL,
  QtAcumRec DECIMAL(19,4) NOT NULL,
  Empresa INT NOT NULL,
  CodEstabCtr VARCHAR(3) NOT NULL,
  DepAlmoxar VARCHAR(3) NOT NULL,
  CodCondPag INT NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  DataEmissao DATE NOT NULL,
  DescItem VARCHAR(60) NOT NULL,
  CodEmitente INT NOT NULL
);

-- Tabelas.cs: Requisicao
CREATE TABLE IF NOT EXISTS ldp_Requisicao (
  NrRequisicao INT NOT NULL PRIMARY KEY,
  Narrativa VARCHAR(1990) NOT NULL
);

-- issue 3
-- CalendarioComercial.cs: CalendarioComercial
CREATE TABLE IF NOT EXISTS ldp_calen_coml (
  EpCodigo INT NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Data DATE NOT NULL,
  TipoDia INT NOT NULL,
  PRIMARY KEY (EpCodigo, CodEstabel, Data)
);

-- ClassifFisc.cs: ClassifFisc
CREATE TABLE IF NOT EXISTS ldp_classif_fisc (
  ClassFiscal VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(35) NOT NULL
);

-- Conta.cs: Conta
CREATE TABLE IF NOT EXISTS ldp_Conta (
  CtCodigo VARCHAR(8) NOT NULL PRIMARY KEY,
  Titulo VARCHAR(32) NOT NULL,
  Natureza INT NOT NULL,
  Tipo INT NOT NULL
);

-- ContaContab.cs: ContaContab
CREATE TABLE IF NOT EXISTS ldp_conta_contab (
  CtCodigo VARCHAR(8) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  EpCodigo INT NOT NULL,
  Titulo VARCHAR(32) NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  Estado INT NOT NULL,
  PRIMARY KEY (CtCodigo, ScCodigo, EpCodigo)
);

-- CustoGerencial.cs: CustoGerencial
CREATE TABLE IF NOT EXISTS ldp_custo_gerencial (
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  DtValidadeIni DATE NOT NULL,
  Custo DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, ItCodigo, DtValidadeIni)
);

-- DadosPositivacao.cs: DadosPositivacao
CREATE TABLE IF NOT EXISTS sop_dados_positivacao (
  CodCanal VARCHAR(4) NOT NULL,
  CodRegiao VARCHAR(4) NOT NULL,
  CodArea VARCHAR(4) NOT NULL,
  CodSubCanal VARCHAR(4) NOT NULL,
  CodSetor VARCHAR(4) NOT NULL,
  Periodo DATE NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  QtdePositivados DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodCanal, CodRegiao, CodArea, CodSubCanal, CodSetor, Periodo, ItCodigo)
);

-- Deposito.cs: Deposito
CREATE TABLE IF NOT EXISTS ldp_Deposito (
  CodDepos VARCHAR(3) NOT NULL PRIMARY KEY,
  Nome VARCHAR(40) NOT NULL,
  IndAcabado VARCHAR(5) NOT NULL
);

-- DocumEst.cs: DocumEst
CREATE TABLE IF NOT EXISTS ldp_docum_est (
  SerieDocto VARCHAR(5) NOT NULL,
  NroDocto VARCHAR(16) NOT NULL,
  CodEmitente INT NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  DtTrans DATE NOT NULL,
  CeAtual VARCHAR(1) NOT NULL,
  TotValor DECIMAL(19,4) NOT NULL,
  CodEstabel VARCHAR(3),
  Troca VARCHAR(1) NOT NULL,
  PO VARCHAR(12) NOT NULL,
  PRIMARY KEY (SerieDocto, NroDocto, CodEmitente, NatOperacao)
);

-- Embarque.cs: Embarque
CREATE TABLE IF NOT EXISTS ldp_embarque (
  NrEmbarque INT NOT NULL PRIMARY KEY,
  NomeTransp VARCHAR(12) NOT NULL,
  Placa VARCHAR(10) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Situacao INT NOT NULL,
  Motorista VARCHAR(25) NOT NULL
);

-- EmbarqueImp.cs: EmbarqueImp
CREATE TABLE IF NOT EXISTS ldp_embarque_imp (
  CodEstabel VARCHAR(3) NOT NULL,
  Embarque VARCHAR(12) NOT NULL,
  PRIMARY KEY (CodEstabel, Embarque)
);

-- EspecAp.cs: EspecAp
CREATE TABLE IF NOT EXISTS ldp_Espec_Ap (
  CodEsp VARCHAR(2) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(20) NOT NULL
);

-- issue 4
-- Estabelecimento.cs: Estabelecimento
CREATE TABLE IF NOT EXISTS ldp_Estabelecimento (
  CodEstabel VARCHAR(3) NOT NULL PRIMARY KEY,
  Nome VARCHAR(40) NOT NULL,
  CGC VARCHAR(19) NOT NULL,
  Cidade VARCHAR(25) NOT NULL,
  Estado VARCHAR(2) NOT NULL
);

-- FamComerc.cs: FamComerc
CREATE TABLE IF NOT EXISTS ldp_fam_comerc (
  FmCodCom VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- Familia.cs: Familia
CREATE TABLE IF NOT EXISTS ldp_familia (
  FmCodigo VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL,
  CodComprado VARCHAR(12) NOT NULL
);

-- GrCli.cs: GrCli
CREATE TABLE IF NOT EXISTS ldp_gr_cli (
  CodGrCli INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(50) NOT NULL,
  Portador INT NOT NULL
);

-- GrupoEstoque.cs: GrupoEstoque
CREATE TABLE IF NOT EXISTS ldp_grupo_estoque (
  GeCodigo INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- HistoricoEmbarque.cs: HistoricoEmbarque
CREATE TABLE IF NOT EXISTS ldp_historico_embarque (
  codEstabel VARCHAR(2) NOT NULL,
  embarque VARCHAR(12) NOT NULL,
  sequencia INT NOT NULL,
  codItiner INT NOT NULL,
  dtUltPrevisao DATE NOT NULL,
  CodPtoContr INT NOT NULL,
  DtEfetiva DATE NOT NULL,
  PRIMARY KEY (codEstabel, embarque, sequencia, codItiner)
);

-- HistoricoProcImp.cs: HistoricoProcImp
CREATE TABLE IF NOT EXISTS ldp_historico_proc_imp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrProcImp VARCHAR(12) NOT NULL,
  CodItiner INT NOT NULL,
  Sequencia INT NOT NULL,
  CodPtoContr INT NOT NULL,
  DtUltPrevisao DATE NOT NULL,
  DtEfetiva DATE NOT NULL,
  PRIMARY KEY (CodEstabel, NrProcImp, CodItiner, Sequencia)
);

-- ItNotaFiscal.cs: ItNotaFiscal
CREATE TABLE IF NOT EXISTS ldp_it_nota_fiscal (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrSeqFat INT NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  NrPedcli VARCHAR(12) NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  VlMercLiq DECIMAL(19,4) NOT NULL,
  QtFaturada DECIMAL(19,4) NOT NULL,
  VlPreuni DECIMAL(19,4) NOT NULL,
  VlTotItem DECIMAL(19,4) NOT NULL,
  PesoLiqFat DECIMAL(19,4) NOT NULL,
  VlPretab DECIMAL(19,4) NOT NULL,
  ICMS DECIMAL(19,4) NOT NULL,
  PercRedIpi DECIMAL(19,4) NOT NULL,
  PercRedIss DECIMAL(19,4) NOT NULL,
  PIS DECIMAL(19,4) NOT NULL,
  COFINS DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat, ItCodigo)
);

-- ItemDocEst.cs: ItemDocEst
CREATE TABLE IF NOT EXISTS ldp_item_doc_est (
  NroDocto VARCHAR(16) NOT NULL,
  SerieDocto VARCHAR(5) NOT NULL,
  CodEmitente INT NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  Sequencia INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  PrecoUnit DECIMAL(19,4) NOT NULL,
  Quantidade DECIMAL(19,4) NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  NroComp VARCHAR(16) NOT NULL,
  SerieComp VARCHAR(5) NOT NULL,
  NatComp VARCHAR(6) NOT NULL,
  PRIMARY KEY (NroDocto, SerieDocto, CodEmitente, NatOperacao, Sequencia)
);

-- ItemEstab.cs: ItemEstab
CREATE TABLE IF NOT EXISTS ldp_item_estab (
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  DepositoPad VARCHAR(3) NOT NULL,
  ValUnitGgfM DECIMAL(19,4) NOT NULL,
  ValUnitMatM DECIMAL(19,4) NOT NULL,
  ValUnitMobM DECIMAL(19,4) NOT NULL,
  QtidadeAtu DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, ItCodigo)
);

-- Itinerario.cs: Itinerario
CREATE TABLE IF NOT EXISTS ldp_itinerario (
  CodItiner INT NOT NULL PRIMARY KEY,
  PtoEmbarque INT NOT NULL,
  PtoChegada INT NOT NULL
);

-- issue 5
-- LdCategoriaLinha.cs: LdCategoriaLinha
CREATE TABLE IF NOT EXISTS ldp_ld_categoria_linha (
  CodCatLinha INT NOT NULL,
  CodGrLinha INT NOT NULL,
  Descricao VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL,
  PRIMARY KEY (CodCatLinha, CodGrLinha)
);

-- LdDadosGerenteSetor.cs: LdDadosGerenteSetor
CREATE TABLE IF NOT EXISTS ldp_ld_dados_gerente_setor (
  CodCanal INT NOT NULL,
  CodRegiao INT NOT NULL,
  CodArea INT NOT NULL,
  CodSubCanal INT NOT NULL,
  CodSetor INT NOT NULL,
  CodGerente INT NOT NULL,
  PRIMARY KEY (CodCanal, CodRegiao, CodArea, CodSubCanal, CodSetor, CodGerente)
);

-- LdEmbarque.cs: LdEmbarque
CREATE TABLE IF NOT EXISTS ldp_ld_embarque (
  NrEmbarque INT NOT NULL PRIMARY KEY,
  FretePago INT NOT NULL,
  DatVencto DATE NOT NULL,
  ValFrete DECIMAL(19,4) NOT NULL,
  ValAbat DECIMAL(19,4) NOT NULL,
  Observacao VARCHAR(200) NOT NULL,
  Pedagio DECIMAL(19,4) NOT NULL,
  CargaDescarga DECIMAL(19,4) NOT NULL,
  Diarias DECIMAL(19,4) NOT NULL,
  Seguro DECIMAL(19,4) NOT NULL,
  Icms DECIMAL(19,4) NOT NULL,
  Km DECIMAL(19,4) NOT NULL
);

-- LdExtItNotaFisc.cs: LdExtItNotaFisc
CREATE TABLE IF NOT EXISTS ldp_ld_ext_it_nota_fisc (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrSeqFat INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  Cofins DECIMAL(19,4) NOT NULL,
  CustoTotal DECIMAL(19,4) NOT NULL,
  ICMS DECIMAL(19,4) NOT NULL,
  DescFin DECIMAL(19,4) NOT NULL,
  PIS DECIMAL(19,4) NOT NULL,
  ROL DECIMAL(19,4) NOT NULL,
  Logistica DECIMAL(19,4) NOT NULL,
  Comissao DECIMAL(19,4) NOT NULL,
  Frete DECIMAL(19,4) NOT NULL,
  DF DECIMAL(19,4) NOT NULL,
  Margem DECIMAL(19,4) NOT NULL,
  Lucro DECIMAL(19,4) NOT NULL,
  DtEmisNota DATE NOT NULL,
  OutrosImpostos DECIMAL(19,4) NOT NULL,
  PercCresc DECIMAL(19,4) NOT NULL,
  DFMatriz DECIMAL(19,4) NOT NULL,
  DFRegional DECIMAL(19,4) NOT NULL,
  PercRoyalty DECIMAL(19,4) NOT NULL,
  PercDescAdd DECIMAL(19,4) NOT NULL,
  TabPreco VARCHAR(8) NOT NULL,
  PrecoTabela DECIMAL(19,4) NOT NULL,
  Armazenagem DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat)
);

-- LdExtItNotaFiscTemp.cs: LdExtItNotaFiscTemp
CREATE TABLE IF NOT EXISTS ldp_ld_ext_it_nota_fisc_temp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrSeqFat INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  Cofins DECIMAL(19,4) NOT NULL,
  CustoTotal DECIMAL(19,4) NOT NULL,
  ICMS DECIMAL(19,4) NOT NULL,
  DescFin DECIMAL(19,4) NOT NULL,
  PIS DECIMAL(19,4) NOT NULL,
  ROL DECIMAL(19,4) NOT NULL,
  Logistica DECIMAL(19,4) NOT NULL,
  Comissao DECIMAL(19,4) NOT NULL,
  Frete DECIMAL(19,4) NOT NULL,
  DF DECIMAL(19,4) NOT NULL,
  Margem DECIMAL(19,4) NOT NULL,
  Lucro DECIMAL(19,4) NOT NULL,
  DtEmisNota DATE NOT NULL,
  OutrosImpostos DECIMAL(19,4) NOT NULL,
  PercCresc DECIMAL(19,4) NOT NULL,
  DFMatriz DECIMAL(19,4) NOT NULL,
  DFRegional DECIMAL(19,4) NOT NULL,
  PercRoyalty DECIMAL(19,4) NOT NULL,
  PercDescAdd DECIMAL(19,4) NOT NULL,
  TabPreco VARCHAR(8) NOT NULL,
  PrecoTabela DECIMAL(19,4) NOT NULL,
  Armazenagem DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat)
);

-- LdExtPedVenda.cs: LdExtPedVenda
CREATE TABLE IF NOT EXISTS ldp_ld_ext_ped_venda (
  nrPedido VARCHAR(10) NOT NULL PRIMARY KEY,
  custoLogistica DECIMAL(19,4) NOT NULL,
  rentabilidadeProjetada DECIMAL(19,4) NOT NULL,
  rentabilidadeReal DECIMAL(19,4) NOT NULL,
  custoFrete DECIMAL(19,4) NOT NULL,
  custoDespAdm DECIMAL(19,4) NOT NULL,
  custoDespCom DECIMAL(19,4) NOT NULL,
  tipoTabela VARCHAR(8) NOT NULL,
  descFin DECIMAL(19,4) NOT NULL,
  nomeAbLogistica VARCHAR(8) NOT NULL
);

-- LdGerente.cs: LdGerente
CREATE TABLE IF NOT EXISTS ldp_ld_gerente (
  CodGerente INT NOT NULL PRIMARY KEY,
  NomeGerente VARCHAR(60) NOT NULL,
  EmailGerente VARCHAR(60) NOT NULL,
  UserAd VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL
);

-- LdGrupoValor.cs: LdGrupoValor
CREATE TABLE IF NOT EXISTS ldp_ld_grupo_valor (
  CodGrLinha INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL
);

-- LdIntegrarB2bErro.cs: LdIntegrarB2bErro
CREATE TABLE IF NOT EXISTS ldp_ld_integrar_b2b_erro (
  serieDocto VARCHAR(5) NOT NULL,
  nroDocto VARCHAR(16) NOT NULL,
  iSequen INT NOT NULL,
  cdErro INT NOT NULL,
  mensagem VARCHAR(70) NOT NULL,
  PRIMARY KEY (serieDocto, nroDocto, iSequen, cdErro)
);

-- LdItemLoja.cs: LdItemLoja
CREATE TABLE IF NOT EXISTS ldp_ld_item_loja (
  ItCodigo VARCHAR(16) NOT NULL PRIMARY KEY,
  CodSitTrib INT NOT NULL,
  DescCupom VARCHAR(60)
);

-- LdItemMateriaPrima.cs: LdItemMateriaPrima
CREATE TABLE IF NOT EXISTS ldp_ld_item_materia_prima (
  ItCodigoOrig VARCHAR(16) NOT NULL,
  ItCodigoMat VARCHAR(16) NOT NULL,
  PRIMARY KEY (ItCodigoOrig, ItCodigoMat)
);

-- issue 6
-- LdItemNaoTravaMeta.cs: LdItemNaoTravaMeta
CREATE TABLE IF NOT EXISTS ldp_ld_item_nao_trava_meta (
  ItCodigo VARCHAR(16) NOT NULL,
  DtValidade DATE NOT NULL,
  PRIMARY KEY (ItCodigo, DtValidade)
);

-- LdItemPrioritario.cs: LdItemPrioritario
CREATE TABLE IF NOT EXISTS ldp_ld_item_prioritario (
  ItCodigo VARCHAR(6) NOT NULL,
  Ano INT NOT NULL,
  Mes INT NOT NULL,
  CodRmv INT NOT NULL,
  PRIMARY KEY (ItCodigo, Ano, Mes, CodRmv)
);

-- LdLinha.cs: LdLinha
CREATE TABLE IF NOT EXISTS ldp_ld_linha (
  CodLinha INT NOT NULL,
  CodGrLinha INT NOT NULL,
  CodCatLinha INT NOT NULL,
  Descricao VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL,
  PRIMARY KEY (CodLinha, CodGrLinha, CodCatLinha)
);

-- LdPerfilVeiculo.cs: LdPerfilVeiculo
CREATE TABLE IF NOT EXISTS ldp_ld_perfil_veiculo (
  codPerfilVeiculo INT NOT NULL PRIMARY KEY,
  capacidade DECIMAL(19,4) NOT NULL,
  cubagem DECIMAL(19,4) NOT NULL,
  descricao VARCHAR(30) NOT NULL
);

-- LdSeqEmb.cs: LdSeqEmb
CREATE TABLE IF NOT EXISTS ldp_ld_seq_emb (
  NrEmbarque INT NOT NULL,
  Sequencia INT NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  NrPedCli VARCHAR(10) NOT NULL,
  NomeAbrev VARCHAR(12) NOT NULL,
  VlrFreteKG DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (NrEmbarque, Sequencia, CodEstabel, Serie, NrNotaFis, NrPedCli, NomeAbrev)
);

-- LdSupervisor.cs: LdSupervisor
CREATE TABLE IF NOT EXISTS ldp_ld_supervisor (
  CodSupervisor INT NOT NULL PRIMARY KEY,
  CodGerente INT NOT NULL,
  NomeSupervisor VARCHAR(60) NOT NULL,
  EmailSupervisor VARCHAR(60) NOT NULL,
  UserAd VARCHAR(60) NOT NULL
);

-- LdTribLoja.cs: LdTribLoja
CREATE TABLE IF NOT EXISTS ldp_ld_trib_loja (
  CodSitTrib INT NOT NULL PRIMARY KEY,
  TipoTrib VARCHAR(10) NOT NULL,
  DescSitTrib VARCHAR(60) NOT NULL,
  PercSitTrib INT NOT NULL
);

-- LdVeiculo.cs: LdVeiculo
CREATE TABLE IF NOT EXISTS ldp_ld_veiculo (
  placa VARCHAR(7) NOT NULL PRIMARY KEY,
  codPerfilVeiculo INT NOT NULL,
  codTransp INT NOT NULL
);

-- Localizacao.cs: Localizacao
CREATE TABLE IF NOT EXISTS ldp_Localizacao (
  CodLocaliz VARCHAR(10) NOT NULL,
  CodDepos VARCHAR(3) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Descricao VARCHAR(30) NOT NULL,
  PRIMARY KEY (CodLocaliz, CodDepos, CodEstabel)
);

-- MargemContribuicao.cs: MargemContribuicao
CREATE TABLE IF NOT EXISTS ldp_margem_contribuicao_temp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(8) NOT NULL,
  NrSeqFat INT NOT NULL,
  Sequencia INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  NatOperacao VARCHAR(16) NOT NULL,
  RecLiquida DECIMAL(19,4) NOT NULL,
  Cpv DECIMAL(19,4) NOT NULL,
  Bonific DECIMAL(19,4) NOT NULL,
  Promotores DECIMAL(19,4) NOT NULL,
  Frete DECIMAL(19,4) NOT NULL,
  Logistica DECIMAL(19,4) NOT NULL,
  Comissao DECIMAL(19,4) NOT NULL,
  Royalt DECIMAL(19,4) NOT NULL,
  Df DECIMAL(19,4) NOT NULL,
  CodEmitente INT NOT NULL,
  CodCanal INT NOT NULL,
  CodRegiao INT NOT NULL,
  CodArea INT NOT NULL,
  CodSubCanal INT NOT NULL,
  CodSetor INT NOT NULL,
  DtEmisNota DATE NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat, ItCodigo, NatOperacao, Sequencia)
);

-- MovAp.cs: MovAp
CREATE TABLE IF NOT EXISTS ldp_mov_ap (
  NumIdMovAp INT NOT NULL PRIMARY KEY,
  CodEstabel VARCHAR(3) NOT NULL,
  CodEsp VARCHAR(2) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrDocto VARCHAR(16) NOT NULL,
  Parcela VARCHAR(2) NOT NULL,
  CodFornec INT NOT NULL,
  CtConta VARCHAR(8) NOT NULL,
  ScConta VARCHAR(8) NOT NULL,
  EpCodigo INT NOT NULL,
  Transacao INT NOT NULL,
  ValorMov DECIMAL(19,4) NOT NULL,
  DtTransacao DATE NOT NULL,
  Contabilizou VARCHAR(1) NOT NULL
);

-- issue 7

-- Movimento.cs: Movimento
CREATE TABLE IF NOT EXISTS ldp_Movimento (
  EpCodigo INT NOT NULL,
  SeqUni INT NOT NULL,
  TipoLacto INT NOT NULL,
  Transacao INT NOT NULL,
  CtCodigo VARCHAR(8) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  Referencia VARCHAR(10) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Data DATE NOT NULL,
  Valor DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (EpCodigo, SeqUni)
);

-- MovtoEstoq.cs: MovtoEstoq
CREATE TABLE IF NOT EXISTS ldp_movto_estoq (
  NrTrans INT NOT NULL PRIMARY KEY,
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  CtCodigo VARCHAR(8) NOT NULL,
  NroDocto VARCHAR(16) NOT NULL,
  EspDocto INT NOT NULL,
  CodEmitente INT NOT NULL,
  TipoTrans INT NOT NULL,
  NrOrdProdu INT NOT NULL,
  DtTrans DATE NOT NULL,
  ValorNota DECIMAL(19,4) NOT NULL,
  Quantidade DECIMAL(19,4) NOT NULL,
  ValorMatM DECIMAL(19,4) NOT NULL,
  ValorMobM DECIMAL(19,4) NOT NULL,
  ValorGgfM DECIMAL(19,4) NOT NULL,
  CodDepos VARCHAR(3) NOT NULL,
  CodLocaliz VARCHAR(10) NOT NULL,
  CodEspec VARCHAR(3) NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL
);

-- Natureza.cs: Natureza
CREATE TABLE IF NOT EXISTS ldp_Natureza (
  NatOperacao VARCHAR(6) NOT NULL PRIMARY KEY,
  Denominacao VARCHAR(35) NOT NULL,
  EmiteDuplic VARCHAR(1) NOT NULL,
  BaixaEstoq VARCHAR(1) NOT NULL,
  Tipo INT NOT NULL,
  Transf VARCHAR(1) NOT NULL,
  CodEsp VARCHAR(2) NOT NULL,
  CdTribIpi INT NOT NULL,
  CdTribIss INT NOT NULL,
  CdTribIcm INT NOT NULL
);

-- OrcamConta.cs: OrcamConta
CREATE TABLE IF NOT EXISTS ldp_orcam_conta (
  AnoFiscal INT NOT NULL,
  EpCodigo INT NOT NULL,
  TipoOrcam VARCHAR(5) NOT NULL,
  CtCodigo VARCHAR(8) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  VlOrc1 DECIMAL(19,4) NOT NULL,
  VlOrc2 DECIMAL(19,4) NOT NULL,
  VlOrc3 DECIMAL(19,4) NOT NULL,
  VlOrc4 DECIMAL(19,4) NOT NULL,
  VlOrc5 DECIMAL(19,4) NOT NULL,
  VlOrc6 DECIMAL(19,4) NOT NULL,
  VlOrc7 DECIMAL(19,4) NOT NULL,
  VlOrc8 DECIMAL(19,4) NOT NULL,
  VlOrc9 DECIMAL(19,4) NOT NULL,
  VlOrc10 DECIMAL(19,4) NOT NULL,
  VlOrc11 DECIMAL(19,4) NOT NULL,
  VlOrc12 DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (AnoFiscal, EpCodigo, TipoOrcam, CtCodigo, ScCodigo)
);

-- OrdManut.cs: OrdManut
CREATE TABLE IF NOT EXISTS ldp_ord_manut (
  NrOrdProdu INT NOT NULL PRIMARY KEY,
  CtDesp VARCHAR(8) NOT NULL,
  ScDesp VARCHAR(8) NOT NULL
);

-- ParamEstoq.cs: ParamEstoq
CREATE TABLE IF NOT EXISTS ldp_param_estoq (
  SeqParamCE INT NOT NULL PRIMARY KEY,
  UltPerFech VARCHAR(7) NOT NULL,
  UltFechDia DATE NOT NULL,
  ContabAte DATE NOT NULL
);

-- PedidoCompr.cs: PedidoCompr
CREATE TABLE IF NOT EXISTS ldp_pedido_compr (
  NumPedido INT NOT NULL PRIMARY KEY,
  CodEmitente INT NOT NULL,
  DataPedido DATE NOT NULL,
  Responsavel VARCHAR(12) NOT NULL
);

-- PrItPer.cs: PrItPer
CREATE TABLE IF NOT EXISTS ldp_pr_it_per (
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  Periodo DATE NOT NULL,
  ValUnitMatM DECIMAL(19,4) NOT NULL,
  ValUnitMobM DECIMAL(19,4) NOT NULL,
  ValUnitGgfM DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, ItCodigo, Periodo)
);

-- PrazoCompra.cs: PrazoCompra
CREATE TABLE IF NOT EXISTS ldp_prazo_compra (
  nrOrdem INT NOT NULL,
  itCodigo VARCHAR(16) NOT NULL,
  parcela INT NOT NULL,
  Un VARCHAR(2) NOT NULL,
  qtdSalForn DECIMAL(19,4) NOT NULL,
  dataEntrega DATE NOT NULL,
  PRIMARY KEY (nrOrdem, parcela)
);

-- ProcessoImp.cs: ProcessoImp
CREATE TABLE IF NOT EXISTS ldp_processo_imp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrProcImp VARCHAR(12) NOT NULL,
  CodDespachante INT NOT NULL,
  CodFabricante INT NOT NULL,
  CodExportador INT NOT NULL,
  NumPedido INT NOT NULL,
  CodItiner INT NOT NULL,
  PRIMARY KEY (CodEstabel, NrProcImp)
);

-- SaldoTerc.cs: SaldoTerc
CREATE TABLE IF NOT EXISTS ldp_saldo_terc (
  SerieDocto VARCHAR(5) NOT NULL,
  NroDocto VARCHAR(7) NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  CodRefer VARCHAR(8) NOT NULL,
  Tipo VARCHAR(1) NOT NULL,
  Lote VARCHAR(10) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  CodLocaliz VARCHAR(10) NOT NULL,
  CodDepos VARCHAR(3) NOT NULL,
  CodEmitente INT NOT NULL,
  Sequencia INT NOT NULL,
  TipoSalTerc INT NOT NULL,
  NrOrdProd INT NOT NULL,
  TipoValor INT NOT NULL,
  Valor DECIMAL(19,4) NOT NULL,
  Quantidade DECIMAL(19,4) NOT NULL,
  QtdIni DECIMAL(19,4) NOT NULL,
  DtRetorno DATE NOT NULL,
  PRIMARY KEY (SerieDocto, NroDocto, CodEmitente, NatOperacao, ItCodigo, CodRefer, Sequencia)
);

-- issue 8
-- SubConta.cs: SubConta
CREATE TABLE IF NOT EXISTS ldp_sub_conta (
  ScCodigo VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(32) NOT NULL
);

-- TabUnidade.cs: TabUnidade
CREATE TABLE IF NOT EXISTS ldp_tab_unidade (
  Un VARCHAR(2) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(15) NOT NULL
);

-- TipoDocto.cs: TipoDocto
CREATE TABLE IF NOT EXISTS ldp_tipo_docto (
  CodDocto VARCHAR(4) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(40) NOT NULL
);

-- TipoTax.cs: TipoTax
CREATE TABLE IF NOT EXISTS ldp_Tipo_Tax (
  CodTax INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- UsuarMestre.cs: UsuarMestre
CREATE TABLE IF NOT EXISTS ldp_usuar_mestre (
  CodUsuario VARCHAR(12) NOT NULL,
  CodEmailLocal VARCHAR(50) NOT NULL,
  PRIMARY KEY (CodUsuario, CodEmailLocal)
);

-- embalag.cs: Embalag
CREATE TABLE IF NOT EXISTS ldp_embalag (
  SiglaEmb VARCHAR(2) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- ldDadosMargemContribuicao.cs: ldDadosMargemContribuicao
CREATE TABLE IF NOT EXISTS ldp_ld_dados_margem_contribuicao (
  codEstabel VARCHAR(3) NOT NULL,
  serie VARCHAR(8) NOT NULL,
  nrNotaFis VARCHAR(16) NOT NULL,
  nrSeqFat INT NOT NULL,
  itCodigo VARCHAR(16) NOT NULL,
  serieDocto VARCHAR(8) NOT NULL,
  nroDocto VARCHAR(16) NOT NULL,
  natOperacao VARCHAR(16) NOT NULL,
  sequencia INT NOT NULL,
  codEmitente INT NOT NULL,
  dtEmisNota DATE NOT NULL,
  dtCancela DATE NOT NULL,
  codCanal INT NOT NULL,
  codRegiao INT NOT NULL,
  codArea INT NOT NULL,
  codSubCanal INT NOT NULL,
  codSetor INT NOT NULL,
  qtFaturada DECIMAL(19,4) NOT NULL,
  vlMercLiq DECIMAL(19,4) NOT NULL,
  cpv DECIMAL(19,4) NOT NULL,
  frete DECIMAL(19,4) NOT NULL,
  logistica DECIMAL(19,4) NOT NULL,
  descFin DECIMAL(19,4) NOT NULL,
  comissao DECIMAL(19,4) NOT NULL,
  percCres DECIMAL(19,4) NOT NULL,
  icms DECIMAL(19,4) NOT NULL,
  pis DECIMAL(19,4) NOT NULL,
  cofins DECIMAL(19,4) NOT NULL,
  armazenagem DECIMAL(19,4) NOT NULL,
  dfMatriz DECIMAL(19,4) NOT NULL,
  dfRegional DECIMAL(19,4) NOT NULL,
  royalt DECIMAL(19,4) NOT NULL,
  descFinAdd DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (codEstabel, serie, nrNotaFis, nrSeqFat, itCodigo, serieDocto, nroDocto, natOperacao, sequencia)
);

-- ldcarteiravendedor.cs: LdCarteiraVendedor
CREATE TABLE IF NOT EXISTS ldp_ld_carteira_vendedor (
  CodVendedor INT NOT NULL,
  Periodo DATE NOT NULL,
  CodCliente INT NOT NULL,
  PRIMARY KEY (CodVendedor, Periodo, CodCliente)
);

