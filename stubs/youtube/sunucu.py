# Stand-in for YouTube's servers, which can't be reached here: answers what YoutubeExplode asks
# for a playlist, a video's streams and their bytes, from a folder of media:
# <folder>/<playlist id>/<video id>.mp4 (video only) and <video id>.webm (audio only).
# Titles and stream figures are read from the files with ffprobe.
# Usage: python3 sunucu.py <media folder> <certificate> <key>
import datetime, glob, json, os, ssl, subprocess, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

klasor = sys.argv[1]


def olcu(yol):
    cikti = subprocess.run(['ffprobe', '-v', 'error', '-show_format', '-show_streams', '-of', 'json', yol],
                           capture_output=True, check=True).stdout
    bilgi = json.loads(cikti)
    return bilgi['format'], bilgi['streams'][0]


def video_dosyasi(video_id, uzanti):
    bulunan = glob.glob(os.path.join(klasor, '*', os.path.basename(video_id) + uzanti))
    return bulunan[0] if bulunan else None


def kanal(yol, bicim):
    liste = os.path.basename(os.path.dirname(yol))
    return {'text': bicim.get('tags', {}).get('artist', liste),
            'navigationEndpoint': {'browseEndpoint': {'browseId': 'UC' + (liste * 22)[:22]}}}


def liste_cevabi(istek):
    yollar = sorted(glob.glob(os.path.join(klasor, os.path.basename(istek.get('playlistId') or '-'), '*.mp4')))
    if not yollar:
        return {}
    ogeler = []
    for sira, yol in enumerate(yollar):
        bicim, _ = olcu(yol)
        sure = int(float(bicim['duration']))
        ogeler.append({'playlistPanelVideoRenderer': {
            'videoId': os.path.basename(yol)[:-4],
            'title': {'simpleText': bicim['tags']['title']},
            'navigationEndpoint': {'watchEndpoint': {'index': sira}},
            'shortBylineText': {'runs': [kanal(yol, bicim)]},
            'lengthText': {'simpleText': '%d:%02d' % (sure // 60, sure % 60)},
            'thumbnail': {'thumbnails': []}}})
    return {'responseContext': {'visitorData': 'ziyaretci'},
            'contents': {'twoColumnWatchNextResults': {'playlist': {'playlist': {
                'title': os.path.basename(os.path.dirname(yollar[0])), 'contents': ogeler}}}}}


def akis(video_id, yol, olculer, itag):
    bicim, akis_bilgisi = olculer
    uzanti = os.path.splitext(yol)[1]
    tur = 'audio' if akis_bilgisi['codec_type'] == 'audio' else 'video'
    sonuc = {'itag': itag, 'url': 'https://www.youtube.com/videoplayback?id=%s&ext=%s' % (video_id, uzanti[1:]),
             'contentLength': bicim['size'], 'bitrate': int(bicim['bit_rate']),
             'mimeType': '%s/%s; codecs="%s"' % (tur, uzanti[1:], akis_bilgisi['codec_name'])}
    if tur == 'video':
        pay, payda = akis_bilgisi['r_frame_rate'].split('/')
        sonuc.update(width=akis_bilgisi['width'], height=akis_bilgisi['height'],
                     qualityLabel='%dp' % akis_bilgisi['height'], fps=round(int(pay) / int(payda)))
    return sonuc


def oynatici_cevabi(istek):
    video_id = istek.get('videoId') or '-'
    yol = video_dosyasi(video_id, '.mp4')
    if not yol:
        return {'playabilityStatus': {'status': 'ERROR', 'reason': 'Video unavailable'}}
    olculer = olcu(yol)
    bicim = olculer[0]
    yazar = kanal(yol, bicim)
    ses = video_dosyasi(video_id, '.webm')
    return {'playabilityStatus': {'status': 'OK'},
            'videoDetails': {'videoId': video_id, 'title': bicim['tags']['title'], 'author': yazar['text'],
                             'channelId': yazar['navigationEndpoint']['browseEndpoint']['browseId'],
                             'lengthSeconds': str(int(float(bicim['duration'])))},
            'microformat': {'playerMicroformatRenderer': {
                'uploadDate': datetime.date.fromtimestamp(os.path.getmtime(yol)).isoformat()}},
            'streamingData': {'adaptiveFormats': [akis(video_id, yol, olculer, 133), akis(video_id, ses, olcu(ses), 251)]}}


class Isleyici(BaseHTTPRequestHandler):
    def cevap(self, govde, durum=200):
        self.send_response(durum)
        self.send_header('Content-Length', str(len(govde)))
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(govde)

    def do_GET(self):
        adres = urlparse(self.path)
        sorgu = parse_qs(adres.query)
        if adres.path == '/sw.js_data':
            self.cevap(b")]}'" + json.dumps([[0, 0, [[[0] * 13 + ['ziyaretci']]]]]).encode())
        elif adres.path == '/watch':
            bulundu = video_dosyasi(sorgu['v'][0], '.mp4')
            self.cevap(('<html><head>%s</head><body><div id="player"></div></body></html>' % (
                '<meta property="og:url" content="">' if bulundu else '')).encode())
        elif adres.path == '/videoplayback':
            yol = video_dosyasi(sorgu['id'][0], '.' + sorgu['ext'][0])
            if not yol:
                return self.cevap(b'', 404)
            with open(yol, 'rb') as dosya:
                if 'range' in sorgu:
                    bas, son = map(int, sorgu['range'][0].split('-'))
                    dosya.seek(bas)
                    veri = dosya.read(son - bas + 1)
                else:
                    veri = dosya.read()
            self.cevap(veri)
        else:
            self.cevap(b'')

    do_HEAD = do_GET

    def do_POST(self):
        istek = json.loads(self.rfile.read(int(self.headers['Content-Length'])))
        yol = urlparse(self.path).path
        govde = liste_cevabi(istek) if yol == '/youtubei/v1/next' else oynatici_cevabi(istek)
        self.cevap(json.dumps(govde).encode())


baglam = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
baglam.load_cert_chain(sys.argv[2], sys.argv[3])
sunucu = ThreadingHTTPServer(('localhost', 443), Isleyici)
sunucu.socket = baglam.wrap_socket(sunucu.socket, server_side=True)
sunucu.serve_forever()
